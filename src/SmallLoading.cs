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

    private GameObject loading;

    public void ShowLoading(Transform parent)
    {
        EndLoading();
        loading = new GameObject("SmallLoading");
        loading.transform.SetParent(parent, false);
    }

    public void EndLoading()
    {
        if (loading != null)
        {
            Object.Destroy(loading);
            loading = null;
        }
    }
}
