/*
 * Lazily loads SettingBiao.csv once into a shared list of SettingBiao rows and looks rows up by
 * their Number code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Generic;
using UnityEngine;
using WelroTro;


public class SettingBiaoDan
{

	public int codeCount;
	public  IList<SettingBiao> CodeList;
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

	/// <summary>
	/// Line endings are normalised to '\r' before splitting. Row 0 is treated as a header and the
	/// final element is skipped, so "h\r\n1;A;1;2;3;50\r\n" yields one row. Fields are
	/// ';'-separated and only the first six are read, so cishu stays 0. Null or empty text leaves
	/// CodeList unset.
	/// </summary>
	private void InitData(string text)
	{
		if (text == null || text.Equals(string.Empty))
		{
			WelrotroLog.Debug("CodeList 数据初始化失败");
			return;
		}

		this.CodeList = new List<SettingBiao>();
		text = text.Replace("\r\n", "\r");
		text = text.Replace("\n", "\r");
		SettingBiao code;

		string[] lines = text.Split('\r');
		codeCount = 0; 
		for (int k = 1; k < lines.Length - 1; k++)
		{
			if (lines[k] == string.Empty)
			{
				continue;
			}
			code = new SettingBiao();
			string[] fields = lines[k].Split(';');

			code.ID = int.Parse(fields[0]);
			code.Number = fields[1];
			code.Only = int.Parse(fields[2]);
			code.Type = int.Parse(fields[3]);
			code.Exchangereward = int.Parse(fields[4]);
			code.Exchangeparameter = int.Parse(fields[5]);


			this.CodeList.Add(code);
			codeCount++;

		}
	}

	/// <summary>
	/// Linear scan that returns the first row with an equal Number, or null.
	/// </summary>
	public SettingBiao GetByNumber(string  number)
	{

		for (int i = 0; i < this.CodeList.Count; i++)
		{
			SettingBiao code = this.CodeList[i];
			if (code.Number == number)
			{
				return code;
			}
		}
		return null;

	}

}
