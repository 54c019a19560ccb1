using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A number shown in the battle (the moves left).
/// </summary>
public class ImageNum : MonoBehaviour
{
    public Text numText;

    public void SetNum(int num)
    {
        numText.text = num.ToString();
    }
}
