using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A battle tutorial panel. With guide cells, the board takes only a link through those cells
/// and that link goes on; without, a tap on the panel's button goes on. Going on calls
/// clickSureCallBack and closes the panel.
/// </summary>
public class GuideBattleGamePlay : MonoBehaviour
{
    public delegate void GuidePanelClickSure();

    public GuidePanelClickSure clickSureCallBack;
    public List<Vector2> guideCells = new List<Vector2>();

    void Start()
    {
        if (guideCells.Count > 0)
        {
            BlockManager.GetBlockManager().blockGuide.StartGuide(guideCells, ClickSure);
        }
    }

    public void ClickSure()
    {
        if (clickSureCallBack != null)
        {
            clickSureCallBack();
        }
        Destroy(gameObject);
    }
}
