using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The level goals shown before the battle starts; when it closes the battle tutorial may begin.
/// </summary>
public class GoalsDialog : MonoBehaviour
{
    public BlockManager blockManager;
    public Action CallBck;
    public float showTime = 1.5f;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(showTime);
        CallBck();
        gameObject.SetActive(false);
    }
}
