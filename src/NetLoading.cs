using UnityEngine;

/// <summary>
/// Two overlays kept across scenes: "NetLoading" while a request is out and "GameLoading" while a
/// scene or battle loads.
/// </summary>
public class NetLoading
{
    private static NetLoading _instance;

    public static NetLoading GetInstance()
    {
        if (_instance == null)
        {
            _instance = new NetLoading();
        }
        return _instance;
    }

    private GameObject netLoading;
    private GameObject gameLoading;

    public NetLoading()
    {
        netLoading = CreateOverlay("NetLoading");
        gameLoading = CreateOverlay("GameLoading");
    }

    public void ShowLoading()
    {
        netLoading.SetActive(true);
    }

    public void EndLoading()
    {
        netLoading.SetActive(false);
    }

    public void ShowGameLoading()
    {
        gameLoading.SetActive(true);
    }

    public void EndGameLoading()
    {
        gameLoading.SetActive(false);
    }

    private GameObject CreateOverlay(string name)
    {
        GameObject obj = new GameObject(name);
        DontDestroyManager.AddDontDestroy(obj);
        obj.SetActive(false);
        return obj;
    }
}
