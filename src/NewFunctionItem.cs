using System;
using UnityEngine;

/// <summary>
/// A new-feature panel; its confirm calls clickSureCallBack.
/// </summary>
public class NewFunctionItem : MonoBehaviour
{
    public Action clickSureCallBack;
}
