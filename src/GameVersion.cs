using UnityEngine;

/// <summary>
/// Forced update dialog; holds the download address the server sent.
/// </summary>
public class GameVersion : MonoBehaviour
{
    public string downloadURL;

    public void Init(string url)
    {
        downloadURL = url;
    }

    public void OnClickDownload()
    {
        Application.OpenURL(downloadURL);
    }
}
