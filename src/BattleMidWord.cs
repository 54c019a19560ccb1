using UnityEngine;

/// <summary>
/// The word in the middle of the battle when it is won.
/// </summary>
public class BattleMidWord : MonoBehaviour
{
    public GameObject winWord;

    public void ShowWinWord()
    {
        winWord.SetActive(true);
    }
}
