using UnityEngine;

/// <summary>
/// Gold lucky draw panel.
/// </summary>
public class sweepstake1 : MonoBehaviour
{
    public delegate void CloseGoldUI();
}
