using System;
using UnityEngine;

/// <summary>
/// Reader for a system mail without attachment.
/// </summary>
public class MailNormalOpenPanel : MonoBehaviour
{
    public void InitData(MailData data)
    {
        throw new NotImplementedException();
    }

    public void ResetData()
    {
        throw new NotImplementedException();
    }
}
