using System.Collections;
using UnityEngine;

/// <summary>
/// The words shown over the battle: "Ready, go!" at the start, and 10 and 5 moves left.
/// </summary>
public class BattleStartReadyAnimation : MonoBehaviour
{
    public GameObject readyGo;
    public GameObject tenStep;
    public GameObject fiveStep;
    public float showTime = 1.5f;

    IEnumerator PlayReadyGoAnimation()
    {
        yield return Show(readyGo);
    }

    public void LeaveFiveStepAnimation()
    {
        StartCoroutine(Show(fiveStep));
    }

    public void LeaveTenStepAnimation()
    {
        StartCoroutine(Show(tenStep));
    }

    IEnumerator Show(GameObject word)
    {
        word.SetActive(true);
        yield return new WaitForSeconds(showTime);
        word.SetActive(false);
    }
}
