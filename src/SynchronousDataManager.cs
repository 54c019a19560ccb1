using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using WelroTro;

/// <summary>
/// Results waiting to be sent with the next sync ("SynchroDataAction/index/"). Each entry is a
/// JSON object with a "type" of "level", "copyLevel", "guide" or "prop". The waiting entries are
/// saved locally so they survive a restart.
/// </summary>
public class SynchronousDataManager
{
    private const string SAVE_KEY = "SYNCHRONOUS_DATA_SAVED";

    private static SynchronousDataManager _instance;

    public static SynchronousDataManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new SynchronousDataManager();
        }
        return _instance;
    }

    private ArrayList synchronousList = new ArrayList();

    /// <summary>
    /// Number of waiting entries put into the last sync request.
    /// </summary>
    public int lastSynchronousIndex;

    public SynchronousDataManager()
    {
        string saved = WelrotroSave.GetString(SAVE_KEY);
        if (saved == null || saved.Equals(string.Empty))
        {
            return;
        }
        JsonData data = JsonMapper.ToObject(saved);
        for (int i = 0; i < data.Count; i++)
        {
            Dictionary<string, object> item = new Dictionary<string, object>();
            foreach (string key in ((IDictionary)data[i]).Keys)
            {
                JsonData value = data[i][key];
                item[key] = value.IsInt ? (object)(int)value : (string)value;
            }
            synchronousList.Add(item);
        }
    }

    public void AddLevelRecordData(int levelID, int score, int star, int winStatus, int reduce, int rewardGold, int rewardGerms, int rewardVirus, DateTime time)
    {
        Dictionary<string, object> item = new Dictionary<string, object>();
        item["type"] = "level";
        item["levelID"] = levelID;
        item["levelScore"] = score;
        item["levelStar"] = star;
        item["winStatus"] = winStatus;
        item["energyNum"] = reduce;
        item["rewardGold"] = rewardGold;
        item["rewardGerms"] = rewardGerms;
        item["rewardVirus"] = rewardVirus;
        item["time"] = time.ToString("yyyy-MM-dd HH:mm:ss");
        AddData(item);
    }

    public void AddCopyLevelRecordData(int levelID, int winStatus, string reward)
    {
        Dictionary<string, object> item = new Dictionary<string, object>();
        item["type"] = "copyLevel";
        item["levelID"] = levelID;
        item["winStatus"] = winStatus;
        item["reward"] = reward;
        AddData(item);
    }

    public void AddPassGuideData(int guideType, int step)
    {
        Dictionary<string, object> item = new Dictionary<string, object>();
        item["type"] = "guide";
        item["guideType"] = guideType;
        item["step"] = step;
        AddData(item);
    }

    /// <summary>
    /// The waiting entries followed by the energy and item use not yet reported; the entry count
    /// is kept in lastSynchronousIndex for SynchronousOver.
    /// </summary>
    public ArrayList GetSynchronousData()
    {
        ArrayList data = new ArrayList(synchronousList);
        lastSynchronousIndex = synchronousList.Count;
        int usedEnergy = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerUsedEnergy;
        if (usedEnergy > 0)
        {
            Dictionary<string, object> energy = new Dictionary<string, object>();
            energy["type"] = "energy";
            energy["energyNum"] = usedEnergy;
            data.Add(energy);
        }
        ArrayList propCkList = PropCkDataList.GetInstance().PropCkList;
        for (int i = 0; i < propCkList.Count; i++)
        {
            PropCkData propCk = (PropCkData)propCkList[i];
            if (propCk.UseNumber > 0)
            {
                Dictionary<string, object> item = new Dictionary<string, object>();
                item["type"] = "prop";
                item["propID"] = propCk.ItemID;
                item["useNum"] = propCk.UseNumber;
                data.Add(item);
            }
        }
        return data;
    }

    /// <summary>
    /// Status 1 means the server took the entries: the first index entries are dropped. Entries
    /// added while the request was out stay for the next sync.
    /// </summary>
    public void SynchronousOver(int status, int index)
    {
        if (status != 1)
        {
            return;
        }
        synchronousList.RemoveRange(0, Math.Min(index, synchronousList.Count));
        Save();
    }

    private void AddData(Dictionary<string, object> item)
    {
        synchronousList.Add(item);
        Save();
    }

    private void Save()
    {
        WelrotroSave.SetString(SAVE_KEY, JsonMapper.ToJson(synchronousList), true);
    }
}
