using System;
using UnityEngine;

/// <summary>
/// Small loading overlay shown under a given parent while a leaderboard loads.
/// </summary>
public class SmallLoading
{
    private static SmallLoading _instance = new SmallLoading();
    public static SmallLoading GetInstance()
    {
        return _instance;
    }

    public void ShowLoading(Transform parent)
    {
        throw new NotImplementedException();
    }

    public void EndLoading()
    {
        throw new NotImplementedException();
    }
}
