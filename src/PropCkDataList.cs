using System.Collections;
using WelroTro;

/// <summary>
/// Item stock, saved locally as "ItemID,BuyNumber,UseNumber" records joined by ';'.
/// </summary>
public class PropCkDataList
{
    private const string SAVE_KEY = "PROPCK_DATA_SAVED";

    private static PropCkDataList _instance;

    public static PropCkDataList GetInstance()
    {
        if (_instance == null)
        {
            _instance = new PropCkDataList();
        }
        return _instance;
    }

    public ArrayList PropCkList = new ArrayList();

    public PropCkDataList()
    {
        string saved = WelrotroSave.GetString(SAVE_KEY);
        if (saved == null || saved.Equals(string.Empty))
        {
            return;
        }
        string[] records = saved.Split(';');
        for (int i = 0; i < records.Length; i++)
        {
            string[] fields = records[i].Split(',');
            PropCkData data = new PropCkData();
            data.ItemID = int.Parse(fields[0]);
            data.BuyNumber = int.Parse(fields[1]);
            data.UseNumber = int.Parse(fields[2]);
            PropCkList.Add(data);
        }
    }

    /// <summary>
    /// The stock of an item; an item of the prop table not held yet gets its empty record.
    /// </summary>
    public PropCkData GetPropCkdata(int itemID)
    {
        for (int i = 0; i < PropCkList.Count; i++)
        {
            PropCkData data = (PropCkData)PropCkList[i];
            if (data.ItemID == itemID)
            {
                return data;
            }
        }
        if (WelroTro.Data.PlayerData.PropDataList.GetInstance().GetPropdata(itemID) == null)
        {
            return null;
        }
        PropCkData empty = new PropCkData();
        empty.ItemID = itemID;
        PropCkList.Add(empty);
        return empty;
    }

    public int GetBuyNumber(int itemID)
    {
        PropCkData data = GetPropCkdata(itemID);
        if (data == null)
        {
            return 0;
        }
        return data.BuyNumber;
    }

    /// <summary>
    /// Adds bought items to the stock, creating the record for an item not held before.
    /// </summary>
    public void SetBuyNum(int itemID, int num)
    {
        PropCkData data = GetPropCkdata(itemID);
        if (data == null)
        {
            data = new PropCkData();
            data.ItemID = itemID;
            PropCkList.Add(data);
        }
        data.BuyNumber += num;
        SetData();
    }

    /// <summary>
    /// Spends one item; isReport false (an item the tutorial handed out) keeps it out of the use
    /// count sent to the server.
    /// </summary>
    public void UseProp(int itemID, bool isReport)
    {
        PropCkData data = GetPropCkdata(itemID);
        if (data == null)
        {
            return;
        }
        data.BuyNumber--;
        if (isReport)
        {
            data.UseNumber++;
        }
        SetData();
    }

    /// <summary>
    /// The server has counted the reported uses.
    /// </summary>
    public void SynchronousSuccess()
    {
        for (int i = 0; i < PropCkList.Count; i++)
        {
            ((PropCkData)PropCkList[i]).UseNumber = 0;
        }
    }

    public void SetData()
    {
        string saved = string.Empty;
        for (int i = 0; i < PropCkList.Count; i++)
        {
            PropCkData data = (PropCkData)PropCkList[i];
            if (i > 0)
            {
                saved += ";";
            }
            saved += data.ItemID + "," + data.BuyNumber + "," + data.UseNumber;
        }
        WelrotroSave.SetString(SAVE_KEY, saved, true);
    }
}
