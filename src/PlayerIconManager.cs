using System.Collections;
using System.Collections.Generic;
using System;
using WelroTro;
using UnityEngine;

/// <summary>
/// Singleton holding at most MAX_IMAGE_MUNBER cache entries. The saved list is loaded on the first
/// GetInstance.
/// </summary>
public class PlayerIconManager
{
    public IList<PlayerIconData> list = new List<PlayerIconData>();
    private static PlayerIconManager _instance;
    private static int MAX_IMAGE_MUNBER = 500;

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

    public void GetPlayerIcon(string playerID, string PlayerHeadUrl, PlayerIconData.IconDelegate callBack)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].playerID.Equals(playerID))
            {
                PlayerIconData data = list[i];
                // A changed URL clears both flags, so the picture is downloaded again into the
                // same file.
                if (!data.playerHeadUrl.Equals(PlayerHeadUrl))
                {
                    data.playerHeadUrl = PlayerHeadUrl;
                    data.iconHasDownLoad = LinesDefine.LINE_INT_BOOL_FALSE;
                    data.iconHasRequest = LinesDefine.LINE_INT_BOOL_FALSE;
                }
                // Read back with DateTime.Parse in DeleteLastTimeData; both use the current
                // culture.
                data.lastGetTime = DateTime.Now.ToString();
                list[i].GetSprite(callBack);
                return;
            }
        }
        // New entries get no lastGetTime until they are requested again, so they rank as oldest
        // for eviction.
        PlayerIconData New_Data = AddNewData(playerID, PlayerHeadUrl);
        list.Add(New_Data);
        New_Data.GetSprite(callBack);
    }

    /// <summary>
    /// Evicts before creating, so the list holds at most 500 entries after the caller adds this
    /// one. The entry is not added here.
    /// </summary>
    public PlayerIconData AddNewData(string playerID, string PlayerHeadUrl)
    {
        while (list.Count >= MAX_IMAGE_MUNBER)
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

    /// <summary>
    /// Evicts the entry with the earliest lastGetTime. An empty time counts as DateTime.MinValue.
    /// On an empty list nothing happens. The list is not saved here.
    /// </summary>
    public void DeleteLastTimeData()
    {
        PlayerIconData Temp = null;
        DateTime maxTime = DateTime.Now;
        for (int i = 0; i < list.Count; i++)
        {
            PlayerIconData data = list[i];
            if (Temp == null)
            {
                Temp = data;
                maxTime = string.IsNullOrEmpty(Temp.lastGetTime) ? DateTime.MinValue : DateTime.Parse(Temp.lastGetTime);
            }
            else
            {
                DateTime time = string.IsNullOrEmpty(data.lastGetTime) ? DateTime.MinValue : DateTime.Parse(data.lastGetTime);
                // A strict comparison means that among equal times, the earliest entry in the list
                // is removed.
                if ((time - maxTime).TotalMilliseconds < 0)
                {
                    Temp = data;
                    maxTime = time;
                }

            }
        }
        if (Temp != null)
        {
            Temp.DeleteImage();
            list.Remove(Temp);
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
        string getPlayerIconData = WelrotroSave.GetString("SOCIAL_HEAD_SAVE");

        if (null == getPlayerIconData || getPlayerIconData.Equals(string.Empty))
        {
            return;
        }
        string[] getPlayerIconDataDivide = getPlayerIconData.Split(';');
        foreach (string data in getPlayerIconDataDivide)
        {
            // Skips empty segments, such as one left by a trailing ';'.
            if (data.Equals(string.Empty))
            {
                continue;
            }

            // Each entry needs all four fields, or the indexing throws.
            string[] currentPlayerIconDataDivide = data.Split(',');
            int index = 0;
            PlayerIconData data_ = new PlayerIconData();
            data_.playerID = currentPlayerIconDataDivide[index++];
            data_.playerHeadUrl = currentPlayerIconDataDivide[index++];
            data_.iconHasDownLoad = int.Parse(currentPlayerIconDataDivide[index++]);
            data_.iconHasRequest = int.Parse(currentPlayerIconDataDivide[index++]);
            list.Add(data_);
        }
    }
}
