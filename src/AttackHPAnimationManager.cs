using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The damage that floats over the monster ("-150", or "免" when the shield takes it); combos and
/// doubled damage show larger.
/// </summary>
public class AttackHPAnimationManager : MonoBehaviour
{
    public Text hpText;

    public void ShowAttackHP(string text, int comboIndex, bool isDouble)
    {
        hpText.text = text;
        float scale = 1f + 0.2f * comboIndex + (isDouble ? 0.5f : 0f);
        hpText.transform.localScale = new Vector3(scale, scale, 1f);
        hpText.gameObject.SetActive(true);
    }
}
