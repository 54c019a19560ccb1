using System;
using UnityEngine;

/// <summary>
/// Redraws the texts under this object after the font texture has changed.
/// </summary>
public class UITextResetWithFontTextureChange : MonoBehaviour
{
    public void ResetText()
    {
        throw new NotImplementedException();
    }
}
