/*
 * Loads the table on first use through a private constructor and serves entries by ID with a
 * linear search.
 */
using System.Collections.Generic;
using WelroTro;

/// <summary>
/// Reward icons by prop ID, read once from SignPropBattle.csv (';'-separated, header row first:
/// ID;PropIcon).
/// </summary>
public class SignPropBattleList
{
    public IList<SignPropbattle> list;
    private string csvName = "SignPropBattle.csv";

    private static SignPropBattleList _instance = null;

    private SignPropBattleList()
    {
        this.InitData(WelrotroCSVFile.GetInstance().LoadFile(csvName));
    }

    public static SignPropBattleList GetInstance()
    {
        if (_instance == null)
        {
            _instance = new SignPropBattleList();
        }
        return _instance;
    }

    private void InitData(string text)
    {
        // A missing or empty file only logs, and list is never created.
        if (text == null || text.Equals(string.Empty))
        {
            WelrotroLog.Debug("SignPropBattleList 数据初始化失败");
            return;
        }

        this.list = new List<SignPropbattle>();
        // Folds both line-ending styles into '\r' so rows split the same way.
        text = text.Replace("\r\n", "\r");
        text = text.Replace("\n", "\r");
        string[] lines = text.Split('\r');
        // Row 0 is the header and blank rows are skipped; each row needs at least two fields, ID
        // first and icon name second.
        for (int k = 1; k < lines.Length; k++)
        {
            if (lines[k] == string.Empty)
            {
                continue;
            }
            string[] fields = lines[k].Split(';');
            SignPropbattle data = new SignPropbattle();
            data.ID = int.Parse(fields[0]);
            data.PropIcon = fields[1];
            this.list.Add(data);
        }
    }

    public SignPropbattle GetById(int id)
    {
        // Returns the first entry with a matching ID, so a duplicate ID later in the file is never
        // found; returns null when none matches.
        for (int i = 0; i < this.list.Count; i++)
        {
            if (this.list[i].ID == id)
            {
                return this.list[i];
            }
        }
        return null;
    }
}
