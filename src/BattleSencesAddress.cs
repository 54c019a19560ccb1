using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The score bar of the battle: how far the score is toward the level's maximum, and the stars.
/// </summary>
public class BattleSencesAddress : MonoBehaviour
{
    public GameObject scoreUI;
    public Slider starProgress;
    public GameObject[] stars;

    public void SetScoreUIVisible(bool isVisible)
    {
        scoreUI.SetActive(isVisible);
    }

    public void ShowStarProgress(float progress, int star)
    {
        starProgress.value = progress < 1f ? progress : 1f;
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < star);
        }
    }
}
