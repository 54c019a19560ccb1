using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One leaderboard row: rank, score, name and the picture (cached by the player's name, unique on
/// the rank service), with a dividing line under every row but the last.
/// </summary>
public class RankItem : MonoBehaviour
{
    public Text Rank;
    public Text Score;
    public Text Name;
    public PlayerIcon Icon;
    public GameObject Line;

    public void Init(bool isShowLine, int rank, int score, string name, string iconUrl)
    {
        Line.SetActive(isShowLine);
        Rank.text = rank.ToString();
        Score.text = score.ToString();
        Name.text = name;
        Icon.ShowPlayerIcon(name, iconUrl);
    }
}
