/*
 * Parses Text_Data.csv into a header list of value types and one WelrotroTextData per row, built
 * once on first access. A lookup finds the row by key, finds the requested type's column in the
 * header, and reads that column from the row's values.
 */
using System;
using System.Collections;

namespace WelroTro{
	/// <summary>
	/// 文字数据列表
	/// </summary>
	public class WelrotroTextList{
		
		public WelrotroTextList(){
			
		}
		#region Inst Instance
		
		private static WelrotroTextList _instance = null;
		public static WelrotroTextList instance() {
			if (_instance == null)
			{
				_instance = new WelrotroTextList();
				_instance.ReLoadData();
			}
			return _instance;
		}
        /// <summary>
        /// Always reads the cn column.
        /// </summary>
        public static string GetString(string key)
        {
            return instance().getTextInSystemLanguage(key);
        }
		
		#endregion
		
		private bool isInited = false;
		
		private ArrayList list;
		private ArrayList valueTypelist;
		
		public bool isInit(){
			return isInited;
		}
		
		public WelrotroTextData[] getAllWelrotroTextData(){
			WelrotroTextData[] allData = new WelrotroTextData[list.Count];
			for(int i = 0; i < list.Count; i ++){
				allData[i] = (WelrotroTextData)list[i];
			}
			return allData;
		}
		
		/// <summary>
		/// A linear search that returns the first row with this key; valueType plays no part here.
		/// </summary>
		public WelrotroTextData getWelrotroTextData(string key, string valueType){
			for(int i = 0; i < list.Count; i ++){
				WelrotroTextData item = (WelrotroTextData)list[i];
				if(item.textKey.Equals(key)){
					return item;
				}
			}
			return null;
		}
		
		public string getTextInSystemLanguage(string key){
			return getText(key,"cn");
		}
		
		public string getText(string key, string valueType){
			WelrotroTextData data = getWelrotroTextData(key, valueType);
			if(data == null){
				return null;
			}
			
			// Header column 0 belongs to the key, so a type found at index 0, or not found at all
			// (-1), gives null.
			int idx = getValueTypeIdx(valueType);
			if(idx <= 0){
				return null;
			}
			
			// Values start at column 1, hence idx - 1: with the header key;cn;en, getText(K, en)
			// finds idx 2 and returns textValues[1]. The row must have at least that many fields.
			return (string)data.textValues[(idx - 1)];
		}
		
		public int getValueTypeIdx(string valueType){
			for(int i = 0; i < valueTypelist.Count; i ++){
				string item = (string)valueTypelist[i];
				if(valueType.Equals(item)){
					return i;
				}
			}
			return -1;
		}
		
		public void ReLoadData(){

            InitTextData(WelrotroCSVFile.GetInstance().LoadFile("Text_Data.csv"));
		}
		
		private void InitTextData(string text){
			
			list = new ArrayList();
			valueTypelist = new ArrayList();
			
            WelrotroTextData data = null;

			text = text.Replace("\r\n", "\r");
			text = text.Replace("\n", "\r");
			
			string[] textArr = text.Split('\r');
			for(int i = 0; i < textArr.Length; i ++){
				
				if(textArr[i].Equals(string.Empty)){
					continue;
				}  
				
				string[] lineItemArr = textArr[i].Split(';');
				// Here the first line is kept as the header, and empty fields stay in place so
				// that columns line up.
				if(i == 0){
					for(int j = 0; j < lineItemArr.Length; j ++){
						valueTypelist.Add(lineItemArr[j]);
					}
				}else{
					data = new WelrotroTextData();
					data.textKey = lineItemArr[0];
					for(int j = 1; j < lineItemArr.Length; j ++){
						data.textValues.Add(lineItemArr[j]);
					}
					list.Add(data);
				}
				
			}
			
			isInited = true;
		}
		
	}
}
