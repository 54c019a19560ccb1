using UnityEngine;

/// <summary>
/// Red dot on a tab: shown for status 1, hidden for any other value.
/// </summary>
public class ReadTag : MonoBehaviour
{
    public void IsActivation(int status)
    {
        gameObject.SetActive(status == 1);
    }
}
