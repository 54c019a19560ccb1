using UnityEngine;

/// <summary>
/// A battle tutorial panel; its confirm calls clickSureCallBack.
/// </summary>
public class GuideBattleGamePlay : MonoBehaviour
{
    public delegate void GuidePanelClickSure();

    public GuidePanelClickSure clickSureCallBack;
}
