/*
 * Loads loading-screen tips into a singleton list, taking them from an asset bundle when one is
 * present and from the CSV file otherwise. It hands out tip descriptions in turn, starting from a
 * random tip ID and wrapping back to 1.
 */
using UnityEngine;
using System.Collections;


namespace WelroTro.Data.LoadingTip
{
	/// <summary>
	/// 存储提示的描述和提示ID
	/// </summary>
	public class TipData
	{
		public int Tip_Id;
		
		public string Tip_Description;
	}

	public class TipDataList {
		
		public ArrayList Tiplist;
	
		//储存文件的名字
		private string CSVName = "LoadingTip.csv";

		/// <summary>
		/// ID of the next tip to show. It is advanced after each tip is returned and wraps back to
		/// 1 after Tiplist.Count.
		/// </summary>
		int tipID = 1;
		
		private TipDataList()
		{
			Tiplist = new ArrayList ();

			InitLocalData ();
		}
		
		private static TipDataList _instace = null;
		
		public static TipDataList GetInstance()
		{
			if (_instace == null) {
				_instace = new TipDataList ();
			}
			
			return _instace;
		}

		/// <summary>
		/// 初始化本地数据
		/// </summary>
		public void InitLocalData()
		{
			string data = null;

			//AB包形式
			string bundleName = CSVName.Substring(0, CSVName.IndexOf("."));

			// The bundle name is the file name up to its first '.', here "LoadingTip".
			if(AssetResources.instance.GetAssetByName(bundleName) != null)
			{
				data = AssetResources.instance.GetContents<Object>(bundleName, string.Empty).ToString();
			}
			//非AB包形式
			else
			{
				data = WelrotroCSVFile.GetInstance ().LoadFile (CSVName);
			}

			InitData(data);
		}
			
		//初始化数据
		public void InitData(string data)
		{	
			if (data.Equals(string.Empty)) {
                Debug.Log("PropDataList InitData : Data initialization failed!");
				return;
			}

			// A non-empty list makes later calls do nothing, so tips are never added twice.
			if (Tiplist.Count > 0) {
				return;
			}
			
			
			data = data.Replace ("\r\n", "\r");
			
			data = data.Replace ("\n", "\r");
			
			string[] elements = data.Split ('\r');
			
			TipData tip;

			//第一行是注释，所以要从1开始
			for (int i = 1; i < elements.Length; i++) {
				
				tip = new TipData();
				
				// Each row is "id;description"; the first line is skipped as a header.
				string[] contens = elements [i].Split (';');

				tip.Tip_Id = int.Parse(contens [0]);

				tip.Tip_Description = contens [1];

				Tiplist.Add (tip);
			}

			// Unity's integer Random.Range excludes its upper bound: with 5 tips the start is 1 to
			// 4. With a single tip, Range(1, 1) returns 1.
			tipID = Random.Range (1, Tiplist.Count);
		}

		/// <summary>
		/// 根据提示ID获取提示数据
		/// </summary>
		/// <returns>The tipdata.</returns>
		private TipData GetTipdata()
		{
			TipData  tip;

			// Matches on Tip_Id, so this cycling assumes the tip IDs run from 1 to Count.
			for(int i = 0 ; i< Tiplist.Count ; i++ )
			{
				tip = (TipData)Tiplist[i];

				if(tip.Tip_Id == tipID)
				{
					return tip;
				}
			}
			return null;
		}

		/// <summary>
		/// 获取提示描述
		/// </summary>
		/// <returns>The tip description.</returns>
		public string GetTipDescription()
		{	
			TipData tip = GetTipdata();

			if (tip != null) {
				
				// The ID moves on only when a tip was found; if no tip matches, every call returns
				// the empty string and the ID never changes.
				SetTipID();
				
				return tip.Tip_Description;
			}

			return string.Empty;
		}
		/// <summary>
		/// 设置提示ID
		/// </summary>
		void SetTipID()
		{		
			tipID ++;
			// Example with 5 tips: from tipID 5 the increment gives 6, which is over the count, so
			// it resets to 1.
			if(tipID > Tiplist.Count)
			{
				tipID = 1;
			}
		}
	}
}
