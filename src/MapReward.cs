/*
 * Loads the star-box reward table from starbox.csv into a lazily created singleton array, one
 * MapBoxRewardData per data row, and looks boxes up by ID. Each row gives a box ID, the stars it
 * needs and a list of prop awards.
 */
using UnityEngine;
using System.Collections.Generic;



public class MapBoxRewardData{
	
	public int boxID;
	public int needStar;
	public List<AwardData> awardList;

	public MapBoxRewardData(string dataString)
	{
		// The row is "boxID;needStar;propIDs;propCounts", and each list is joined by '|'. For
		// example "3;12;101|102;5|1" gives box 3, needing 12 stars, with awards (101, 5) and (102,
		// 1).
		string[] contents = dataString.Split(connectorChar);
		
		boxID = int.Parse (contents [0]);
		
		needStar = int.Parse(contents[1]);
		
		string propIDsStr = contents[2];
		
		string propNumberStr = contents[3];
		
		string[] propIDs = propIDsStr.Split(connectorCharProp);
		string[] propNumbers = propNumberStr.Split(connectorCharProp);
		
		awardList = new List<AwardData>();
		
		// IDs and counts are paired by index, so the counts list needs at least as many entries as
		// the IDs list.
		for (int j = 0; j<propIDs.Length; j++) {
			AwardData awardData = new AwardData(int.Parse (propIDs[j]),int.Parse (propNumbers[j]));
			awardList.Add(awardData);
		}
	}

	private static readonly char[] connectorChar = new char[] { ';' };
	private static readonly char[] connectorCharProp = new char[] { '|'};
}


public class MapBoxRewardDataList{
	
	public MapBoxRewardData[] elementList;
	
	private string CSVName = "starbox.csv";
	
	public MapBoxRewardDataList()
	{
		// Clears Unity's cache before the table is loaded.
		Caching.CleanCache();
		LoadData (CSVName);
	}
	
	private static MapBoxRewardDataList _instance = null;
	
	public static MapBoxRewardDataList GetInstance()
	{
		if (_instance == null) {
			
			_instance = new MapBoxRewardDataList ();
		}
		
		return _instance;
	}
	
	private void LoadData(string _fileName)
	{
		string fileData = WelroTro.WelrotroCSVFile.GetInstance ().LoadFile (_fileName);
		
		InitData (fileData);
	}
	
	//初始化数据
	private void InitData(string data)
	{	
		if (data.Equals(string.Empty)) {
			
			WelrotroLog.Debug("ElementDataList  InitData : Data initialization failed!");
			
			return;
		}
		
		data = data.Replace ("\r\n", "\r");
		
		data = data.Replace ("\n", "\r");
		
		string[] elements = data.Split ('\r');
		

		// One slot per line after the header, with row i stored at i-1. A trailing newline adds an
		// empty last line, whose slot stays null: "header\rA\rB\r" gives a size-3 array with slot
		// 2 null.
		elementList = new MapBoxRewardData[elements.Length-1];
		
		MapBoxRewardData element;
		
		//第一行是注释，所以要从1开始
		for (int i = 1; i < elements.Length; i++) {

			if(elements[i]==null || elements[i] == string.Empty)
			{
				continue;
			}

			element = new MapBoxRewardData(elements[i]);

			elementList[i-1] = element;
		}
	}
	
	/// <summary>
	/// 获取指定ID的需要数据
	/// </summary>
	/// <param name="boxID_">Box identifier.</param>
	public MapBoxRewardData GetData(int boxID_)
	{
		// Skips the null slots left by blank lines and returns the first box with a matching ID,
		// or null.
		for(int i = 0 ; i< elementList.Length ; i++)
		{
			if(elementList[i] == null)
			{
				continue;
			}
			if(elementList[i].boxID == boxID_)
			{
				return elementList[i];
			}
		}
		
		return null;
	}

}
