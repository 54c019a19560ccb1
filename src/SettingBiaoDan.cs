using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Generic;
using UnityEngine;
using WelroTro;


public class SettingBiaoDan
{

	public int dayNumber;
	public  IList<SettingBiao> PetDataList;
	private string csvName = "SettingBiao.csv";

	private static SettingBiaoDan _instance = null;

	private SettingBiaoDan()
	{
		this.InitData(WelrotroCSVFile.GetInstance().LoadFile(csvName));
	}

	public static SettingBiaoDan GetInstance()
	{
		if (_instance == null)
		{
			_instance = new SettingBiaoDan();
		}
		return _instance;
	}

	private void InitData(string text)
	{
		if (text == null || text.Equals(string.Empty))
		{
			WelrotroLog.Debug("PetDataList 数据初始化失败");
			return;
		}

		this.PetDataList = new List<SettingBiao>();
		text = text.Replace("\r\n", "\r");
		text = text.Replace("\n", "\r");
		SettingBiao petdata;

		string[] strs = text.Split('\r');
		dayNumber = 0; 
		for (int k = 1; k < strs.Length - 1; k++)
		{
			if (strs[k] == string.Empty)
			{
				continue;
			}
			petdata = new SettingBiao();
			string[] tmpStr = strs[k].Split(';');

			petdata.ID = int.Parse(tmpStr[0]);
			petdata.Number = tmpStr[1];
			petdata.Only = int.Parse(tmpStr[2]);
			petdata.Type = int.Parse(tmpStr[3]);
			petdata.Exchangereward = int.Parse(tmpStr[4]);
			petdata.Exchangeparameter = int.Parse(tmpStr[5]);


			this.PetDataList.Add(petdata);
			dayNumber++;

		}
	}

	public SettingBiao GetSilpDay(string  setting)
	{

		for (int i = 0; i < this.PetDataList.Count; i++)
		{
			SettingBiao day = this.PetDataList[i];
			if (day.Number == setting)
			{
				return day;
			}
		}
		return null;

	}

}
