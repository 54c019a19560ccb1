/*
 * Keeps the cached player icons in a list searched by playerID and hands each lookup to that
 * entry's GetSprite. The list is persisted as one string under the SOCIAL_HEAD_SAVE key. Each
 * lookup refreshes the entry's lastGetTime. Before a new entry is added, entries with the earliest
 * lastGetTime are evicted, and their image files deleted, until there is room. PlayerIconData
 * calls back into SaveData after each download attempt, so the saved string follows download
 * outcomes.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using WelroTro;
using UnityEngine;

/// <summary>
/// Singleton holding at most MAX_IMAGE_NUMBER cache entries. The saved list is loaded on the first
/// GetInstance.
/// </summary>
public class PlayerIconManager
{
    public IList<PlayerIconData> list = new List<PlayerIconData>();
    private static PlayerIconManager _instance;
    private static int MAX_IMAGE_NUMBER = 500;

    private PlayerIconManager()
    {
        LoadData();
    }

    public static PlayerIconManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new PlayerIconManager();
        }
        return _instance;
    }

    /// <summary>
    /// A changed URL resets both flags, so GetSprite downloads again instead of reusing the old
    /// file. The file path depends only on playerID, so a successful download overwrites the old
    /// file.
    /// </summary>
    public void GetPlayerIcon(string playerID, string PlayerHeadUrl, PlayerIconData.IconDelegate callBack)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].playerID.Equals(playerID))
            {
                PlayerIconData data = list[i];
                if (!data.playerHeadUrl.Equals(PlayerHeadUrl))
                {
                    data.playerHeadUrl = PlayerHeadUrl;
                    data.iconHasDownLoad = LinesDefine.LINE_INT_BOOL_FALSE;
                    data.iconHasRequest = LinesDefine.LINE_INT_BOOL_FALSE;
                }
                // Written with DateTime.Now.ToString() and read back by DateTime.Parse, both in
                // the current culture.
                data.lastGetTime = DateTime.Now.ToString();
                list[i].GetSprite(callBack);
                return;
            }
        }
        // A new entry has no lastGetTime, so until it is looked up again it counts as
        // DateTime.MinValue and is the first candidate for eviction.
        PlayerIconData newData = CreateNewData(playerID, PlayerHeadUrl);
        list.Add(newData);
        newData.GetSprite(callBack);
    }

    public PlayerIconData CreateNewData(string playerID, string PlayerHeadUrl)
    {
        // With 500 entries, one eviction leaves 499, and the caller's Add brings the list back to
        // 500.
        while (list.Count >= MAX_IMAGE_NUMBER)
        {
            DeleteLastTimeData();
        }
        return new PlayerIconData()
        {
            playerID = playerID,
            playerHeadUrl = PlayerHeadUrl,
            iconHasDownLoad = LinesDefine.LINE_INT_BOOL_FALSE,
            iconHasRequest = LinesDefine.LINE_INT_BOOL_FALSE
        };
    }

    public void DeleteLastTimeData()
    {
        PlayerIconData oldest = null;
        DateTime oldestTime = DateTime.Now;
        for (int i = 0; i < list.Count; i++)
        {
            PlayerIconData data = list[i];
            if (oldest == null)
            {
                oldest = data;
                // lastGetTime is not part of the saved format, so entries loaded at startup have
                // it null and rank as oldest.
                oldestTime = string.IsNullOrEmpty(oldest.lastGetTime) ? DateTime.MinValue : DateTime.Parse(oldest.lastGetTime);
            }
            else
            {
                DateTime time = string.IsNullOrEmpty(data.lastGetTime) ? DateTime.MinValue : DateTime.Parse(data.lastGetTime);
                // A later entry replaces the candidate only if it is strictly earlier. Among ties,
                // such as several entries with no time, the first one in the list is removed.
                if ((time - oldestTime).TotalMilliseconds < 0)
                {
                    oldest = data;
                    oldestTime = time;
                }

            }
        }
        if (oldest != null)
        {
            oldest.DeleteImage();
            list.Remove(oldest);
        }
    }

    /// <summary>
    /// Format is "id,url,downloaded,requested" with entries joined by ";". Ids and URLs must not
    /// contain ',' or ';'. A request still running is saved as not requested, so it starts again
    /// after a restart.
    /// </summary>
    public void SaveData()
    {
        string playerDataString = string.Empty;
        for (int i = 0; i < list.Count; i++)
        {
            PlayerIconData data = list[i];
            // The separator goes only between entries, so an empty list saves an empty string,
            // which LoadData treats as nothing to load.
            playerDataString += data.playerID + "," + data.playerHeadUrl + "," + data.iconHasDownLoad + "," + data.iconHasDownLoad;
            if (i != list.Count - 1)
            {
                playerDataString += ";";
            }
        }
        WelrotroSave.SetString("SOCIAL_HEAD_SAVE", playerDataString, true);
    }

    public void LoadData()
    {
        if (!WelrotroSave.HasKey("SOCIAL_HEAD_SAVE"))
        {
            return;
        }
        string savedData = WelrotroSave.GetString("SOCIAL_HEAD_SAVE");

        if (null == savedData || savedData.Equals(string.Empty))
        {
            return;
        }
        // Empty segments are skipped. Every other entry needs at least four comma fields, read by
        // position, with the last two parsed as ints.
        string[] entries = savedData.Split(';');
        foreach (string entry in entries)
        {
            if (entry.Equals(string.Empty))
            {
                continue;
            }

            string[] fields = entry.Split(',');
            int index = 0;
            PlayerIconData iconData = new PlayerIconData();
            iconData.playerID = fields[index++];
            iconData.playerHeadUrl = fields[index++];
            iconData.iconHasDownLoad = int.Parse(fields[index++]);
            iconData.iconHasRequest = int.Parse(fields[index++]);
            list.Add(iconData);
        }
    }
}
