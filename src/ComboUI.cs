using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the combo level of the current link (NowShowIndex: 0 none, 1-3 the combo levels).
/// </summary>
public class ComboUI : MonoBehaviour
{
    public int NowShowIndex;
    public Text comboText;

    void Update()
    {
        comboText.text = NowShowIndex > 0 ? "Combo x" + (NowShowIndex + 1) : string.Empty;
    }

    /// <summary>
    /// The battle is won: the combo goes.
    /// </summary>
    public void HideCombo()
    {
        NowShowIndex = 0;
        gameObject.SetActive(false);
    }
}
