using UnityEngine;

/// <summary>
/// Popup that announces a function unlocked by the tutorial; its sure button runs clickSureCallBack.
/// </summary>
public class NewFunctionPanel : MonoBehaviour
{
    public delegate void GuidePanelClickSure();

    public GuidePanelClickSure clickSureCallBack;
}
