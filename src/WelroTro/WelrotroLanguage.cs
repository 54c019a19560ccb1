/*
 * Holds one lazily built table from text keys to strings, read from text.csv, plus a static
 * current language code. The constructor takes the language from the saved setting or, if none is
 * stored, from the first WelrotroLanguageSetting row whose third column is filled, and then loads
 * the table. SetCurLanguageType saves the code but does not reload the text.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WelroTro{
	public class WelrotroLanguage {

        #region Inst Instance

		public const string fileName = "text.csv";

		private Dictionary<string, string> data;
		
		private static WelrotroLanguage inst;

        private static string curLanguageType = "zh";

		private WelrotroLanguage(){

            List<List<string>> languages = WelrotroLanguageSetting.GetInstance().GetData();

            string savedLanguage = WelrotroSave.GetString("SETING_LANGUGE");
            // A key that was never stored reads back as an empty string, which sends the choice to
            // the setting rows.
            if (savedLanguage == string.Empty)
            {
                try
                {
                    for (int i = 0; i < languages.Count; i++)
                    {
                        // A row with fewer than three fields makes the indexer throw; the catch
                        // below logs it and the default zh stays.
                        if (languages[i][2] != null && languages[i][2] != string.Empty)
                        {
                            curLanguageType = languages[i][1];
                            break;
                        }
                    }
                }
                catch (System.Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }
            }
            else
            {
                curLanguageType = savedLanguage;
            }

            ReLoadData();
		}

        public static WelrotroLanguage GetInstance() {
			if(inst == null){
                inst = new WelrotroLanguage();
			}
			
			return inst;
		}
		
		#endregion
		
		public string GetText(string key)
        {

			string value = string.Empty;
			// TryGetValue sets value to null on a missing key, so GetText returns null rather than
			// an empty string.
			data.TryGetValue(key, out value);
			return value;
		}

        public static string GetCurLanguageType()
        {
            return curLanguageType;
        }

        public static void SetCurLanguageType(string type)
        {
            curLanguageType = type;
            WelrotroSave.SetString("SETING_LANGUGE", type);
        }

        public bool IsLanguageSupport(string languageType)
        { 
            List<List<string>> languages = WelrotroLanguageSetting.GetInstance().GetData();
            for (int i = 0; i < languages.Count; i++)
            {
                if (languages[i][1] == languageType)
                {
                    if(languages[i][2] != null && languages[i][2] != string.Empty)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public void ReLoadData()
        {
            InitTextData(WelrotroCSVFile.GetInstance().LoadFile(fileName));
        }
		
		private void InitTextData(string text){
			
			data = new Dictionary<string, string>();

			// Turns CRLF and LF endings into CR, so one Split handles files from any platform.
			text = text.Replace("\r\n", "\r");
			text = text.Replace("\n", "\r");
			
			string[] textArr = text.Split('\r');
			for(int i = 0; i < textArr.Length; i ++){
				
				if(textArr[i].Equals(string.Empty)){
					continue;
				}  
				
				if(i == 0){
					continue;
				}

				string[] lineItemArr = textArr[i].Split(';');
				
				List<string> lineItemList = new List<string>();
				foreach(string item in lineItemArr){
					
					if(item == string.Empty){
						continue;
					}
					
					lineItemList.Add(item);
				}
				
				if(lineItemList.Count >= 3){
					// The first row for a key wins, and later duplicates are ignored.
					if(!data.ContainsKey(lineItemList[1])){
                        data.Add(lineItemList[1], lineItemList[2]);                     
				}
				}
			}
			
		}
		
	}
}
