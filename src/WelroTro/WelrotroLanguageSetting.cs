/*
 * Lazily loads welrotroLanguage.csv once into a list of rows. Each row is the list of its
 * semicolon-separated fields, with empty fields kept so column positions stay fixed.
 * WelrotroLanguage reads column 1 as a language code and treats a non-empty column 2 as supported.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WelroTro{
	public class WelrotroLanguageSetting {

		private static WelrotroLanguageSetting inst;
		
		private List<List<string>> data;
		
		private WelrotroLanguageSetting(){
			
			ReLoadData();
		}
		
		public static WelrotroLanguageSetting GetInstance() {
			if(inst == null){
				inst = new WelrotroLanguageSetting();
			}
			
			return inst;
		}
		
		public void ReLoadData(){
			InitTextData(WelrotroCSVFile.GetInstance().LoadFile("welrotroLanguage.csv"));
		}

        public List<List<string>> GetData()
        {
            return data;
        }
		
		private void InitTextData(string text){
			
			data = new List<List<string>>();

			text = text.Replace("\r\n", "\r");
			text = text.Replace("\n", "\r");
			
			string[] textArr = text.Split('\r');
			for(int i = 0; i < textArr.Length; i ++){
				
				if(textArr[i].Equals(string.Empty)){
					continue;
				}  
				
				// The first two lines are always skipped as headers, blank or not.
				if(i <= 1){
					continue;
				}
				
				string[] lineItemArr = textArr[i].Split(';');
				
				List<string> lineItemList = new List<string>();
				foreach(string item in lineItemArr){
					
					lineItemList.Add(item);
				}

				data.Add(lineItemList);
			}
			
			WelrotroLog.Debug("");
			
		
		}
		
	}
}
