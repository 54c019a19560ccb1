using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One day of the sign-in list.
/// </summary>
public class SignItem : MonoBehaviour
{
    public Button btn;
    public SignData data;

    public void InitItemData(SignData data)
    {
        throw new NotImplementedException();
    }

    public void OnFinishState()
    {
        throw new NotImplementedException();
    }
}
