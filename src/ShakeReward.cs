using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reward popup of the shake-tree draw: the multiple and the reward won.
/// </summary>
public class ShakeReward : MonoBehaviour
{
    public Text Multiple;
    public Text Reward;

    public void InitData(int multiple, int reward)
    {
        Multiple.text = "x" + multiple;
        Reward.text = reward.ToString();
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
    }
}
