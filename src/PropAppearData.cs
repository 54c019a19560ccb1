/*
 * Loads a slot table into one static list shared by every instance, replacing whatever a previous
 * load put there.
 */
using System.Collections;

/// <summary>
/// Reads a ';'-separated slot table (header row, then "slot;OpenNumber") into arrlist.
/// </summary>
public class PropAppearData : PropApearData
{
    public static ArrayList arrlist = new ArrayList();

    public void LoadData(string tableName)
    {
        // Both line-ending styles are folded into a single '\r' first, so files saved either way
        // split into the same rows.
        string data = WelroTro.WelrotroCSVFile.GetInstance().LoadFile(tableName + ".csv");
        data = data.Replace("\r\n", "\r");
        data = data.Replace("\n", "\r");
        string[] rows = data.Split('\r');
        arrlist.Clear();
        for (int i = 1; i < rows.Length; i++)
        {
            if (rows[i].Equals(string.Empty))
            {
                continue;
            }
            PropApearData row = new PropApearData();
            // Only the second column is read; a row "2;5" adds an entry with OpenNumber 5.
            row.OpenNumber = int.Parse(rows[i].Split(';')[1]);
            arrlist.Add(row);
        }
    }
}
