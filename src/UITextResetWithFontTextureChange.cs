using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Redraws the texts under this object after the font texture has changed: each text is given again.
/// </summary>
public class UITextResetWithFontTextureChange : MonoBehaviour
{
    public void ResetText()
    {
        foreach (Text text in gameObject.GetComponentsInChildren<Text>(true))
        {
            string value = text.text;
            text.text = string.Empty;
            text.text = value;
        }
    }
}
