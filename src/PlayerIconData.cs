/*
 * Caches one player's head icon. The first request downloads the image from playerHeadUrl, writes
 * it to a per-player file and builds a Sprite from it. Later requests load that file instead.
 * Callers register callbacks that are chained onto downLoadCallBack, and whichever coroutine
 * finishes calls DownLoadOver to fire and clear the whole chain. After each download attempt the
 * two int flags are persisted through PlayerIconManager.SaveData.
 */
using UnityEngine;
using System.Collections;
using WelroTro;
using System.IO;

public class PlayerIconData
{
    public static int SINA_HEAD_SIZE = 180;

    public delegate void IconDelegate(bool downLoadSucess, Sprite sprite);

    public string playerID;
    public string playerHeadUrl;
    /// <summary>
    /// Both flags hold LinesDefine int constants, not bools. iconHasRequest is set while a download
    /// is running or done, and iconHasDownLoad is set once the file is written.
    /// </summary>
    public int iconHasRequest;
    public int iconHasDownLoad;
    public string lastGetTime;

    public IconDelegate downLoadCallBack;

    public void GetSprite(IconDelegate callBack = null)
    {
        if (iconHasDownLoad == LinesDefine.LINE_INT_BOOL_TRUE)
        {
            downLoadCallBack += callBack;
            WelrotroEngineOld.instancer.StartCoroutine(GetSpriteOnLocal());

        }
        else
        {
            WelrotroEngineOld.instancer.StartCoroutine(DownLoadIcon(callBack));
        }
    }

    public IEnumerator DownLoadIcon(IconDelegate callBack)
    {
        // The callback is chained before the flag test. A caller who arrives while a download is
        // already running starts no new request but is still called when that download finishes.
        downLoadCallBack += callBack;
        if (iconHasRequest != LinesDefine.LINE_INT_BOOL_TRUE)
        {
            iconHasRequest = LinesDefine.LINE_INT_BOOL_TRUE;
            string loadUrl = playerHeadUrl.Replace("\\", string.Empty);
            WWW www = new WWW(loadUrl);
            yield return www;
            string imagePath = LocalImagePath();
            if (null == www.error && imagePath != null)
            {
                File.WriteAllBytes(imagePath, www.bytes);
                Sprite spt = Sprite.Create(www.texture, new Rect(0, 0, SINA_HEAD_SIZE, SINA_HEAD_SIZE), new Vector2(SINA_HEAD_SIZE / 2, SINA_HEAD_SIZE / 2), 100);
                DownLoadOver(true, spt);
                // Success leaves both flags true. Failure resets both to false, so the next
                // GetSprite tries the network again.
                iconHasDownLoad = LinesDefine.LINE_INT_BOOL_TRUE;
                iconHasRequest = iconHasDownLoad;
                PlayerIconManager.GetInstance().SaveData();
            }
            else
            {
                DownLoadOver(false, null);
                iconHasDownLoad = LinesDefine.LINE_INT_BOOL_FALSE;
                iconHasRequest = iconHasDownLoad;
                PlayerIconManager.GetInstance().SaveData();
            }
        }
    }

    public void DownLoadOver(bool sucess, Sprite sprite)
    {
        if (downLoadCallBack != null)
        {
            downLoadCallBack(sucess, sprite);
        }
        // Clearing the chain means each registered callback fires at most once.
        downLoadCallBack = null;
    }

    public IEnumerator GetSpriteOnLocal()
    {
        string localPath = LocalImagePath();
        if (localPath == null)
        {
            DownLoadOver(false, null);
            yield break;
        }
        string imageUrl = "file://" + localPath;
        WWW www = new WWW(imageUrl);
        yield return www;
        if (null == www.error)
        {
            Sprite spt = Sprite.Create(www.texture, new Rect(0, 0, SINA_HEAD_SIZE, SINA_HEAD_SIZE), new Vector2(SINA_HEAD_SIZE / 2, SINA_HEAD_SIZE / 2), 100);
            DownLoadOver(true, spt);
        }
        else
        {
            DownLoadOver(false, null);
        }
    }

    public void DeleteImage()
    {
        string imagePath = LocalImagePath();
        if (imagePath == null)
        {
            return;
        }
        FileInfo file = new FileInfo(imagePath);
        if (file.Exists)
        {
            file.Delete();
        }
    }

    private string LocalImagePath()
    {
        string folder = WelrotroCSVFile.GetInstance().PathURL(null);
        string imagePath = folder + playerID + ".png ";
        // The path is returned only if it lands in the same directory as folder. For example, a
        // playerID of "../x" resolves one level up, the directories differ, and the null makes
        // callers report failure or skip deletion.
        string expectedDir = Path.GetDirectoryName(Path.GetFullPath(folder + "_"));
        string actualDir = Path.GetDirectoryName(Path.GetFullPath(imagePath));
        return expectedDir == actualDir ? imagePath : null;
    }
}
