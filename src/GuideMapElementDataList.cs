/*
 * Builds the guide map element table from CSV text. The text comes from a loaded asset bundle when
 * one is found, and from a local file otherwise. A lazily created single instance does the load in
 * its constructor, so the first GetInstance call performs the read. InitData drops the header row
 * and blank rows, then turns each remaining row into one GuideMapElementData.
 */
using System;

public class GuideMapElementDataList
{
    public GuideMapElementData[] elementList;

    string CSVName = "GuideMapElement.csv"; 
    public GuideMapElementDataList()
    {
        LoadData(CSVName);
    }

    private static GuideMapElementDataList _instance = null;
    public static GuideMapElementDataList GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GuideMapElementDataList();
        }
        return _instance;
    }

    void LoadData(string _fileName)
    {
        string fileContent = string.Empty;
        
		string bundleName = "guideMapElement/GuideMapElement";

        if (AssetResources.instance.GetAssetByName(bundleName) != null)
        {
			fileContent = AssetResources.instance.GetContents<UnityEngine.Object>(bundleName, "GuideMapElement".ToLower()).ToString();
        }
        else
        {
            fileContent = WelroTro.WelrotroCSVFile.GetInstance().LoadFile(_fileName);
        }

        InitData(fileContent);
    }

    void InitData(string data)
    {
        // On empty content elementList is never assigned and stays null.
        if (data.Equals(string.Empty))
        {
            WelrotroLog.Debug("ElementDataList  InitData : Data initialization failed!");
            return;
        }

        // Both line-ending styles become a lone carriage return so a single split handles mixed
        // files: "h\r\na\nb" becomes "h\ra\rb", giving rows h, a and b.
        data = data.Replace("\r\n", "\r");
        data = data.Replace("\n", "\r");
        string[] rows = data.Split("\r"[0]);
        
        int rowCount = 0;
        // The first pass only counts non-empty rows after the header, so the array fits exactly;
        // the empty row left by a trailing newline is skipped in both passes.
        for (int i = 1; i < rows.Length; i++)
        {
            if (rows[i] == null || rows[i] == string.Empty)
            {
				continue;
            }
            rowCount++;
        }

        //设置行数
        elementList = new GuideMapElementData[rowCount];
        
        int index = 0;
        for (int j = 1; j < rows.Length; j++)
        {
            if (rows[j] == null || rows[j] == string.Empty)
            {
				continue;
            }
            elementList[index] = new GuideMapElementData(rows[j]);
            index++;
        }

    }
}
