using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The flash over the board when the level's targets are met; then the callback runs.
/// </summary>
public class BattleClearEffect : MonoBehaviour
{
    public GameObject effect;
    public float showTime = 1f;

    public void ShowClearEffect(Action callBack)
    {
        StartCoroutine(Show(callBack));
    }

    IEnumerator Show(Action callBack)
    {
        effect.SetActive(true);
        yield return new WaitForSeconds(showTime);
        effect.SetActive(false);
        callBack();
    }
}
