using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the friend mail list, with its ignore, accept and agree buttons.
/// </summary>
public class FriendMailItem : MonoBehaviour
{
    public FriendMailData data;
    public Button IgnoreBtn;
    public Button GetBtn;
    public Button AgreeBtn;

    public void InitItemData(FriendMailData data)
    {
        throw new NotImplementedException();
    }
}
