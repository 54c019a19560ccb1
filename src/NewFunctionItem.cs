using System;
using UnityEngine;

/// <summary>
/// A new-feature panel; its confirm calls clickSureCallBack and closes it.
/// </summary>
public class NewFunctionItem : MonoBehaviour
{
    public Action clickSureCallBack;

    public void ClickSure()
    {
        if (clickSureCallBack != null)
        {
            clickSureCallBack();
        }
        Destroy(gameObject);
    }
}
