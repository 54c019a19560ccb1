/*
 * Keeps two parsed version lists, the local one and one downloaded from the server, and compares
 * them. The local list loads at construction from welrotroVersion.csv, falling back to the copy in
 * Resources when that text is empty. After InitNewVersionData, CheckAPKVersion decides whether a
 * new app build is needed and CheckNewFile lists the files to fetch, while GetOldFileVersion names
 * the cached copy to delete.
 */
using System;
using System.Collections;
using UnityEngine;

namespace WelroTro
{
	public class WelrotroVersionDataList
	{
		private WelrotroVersionDataList() {
            oldVersionData = new ArrayList();
            newVersionData = new ArrayList();
			oldVersion();
        }

        public ArrayList oldVersionData;

        public ArrayList newVersionData;

        public static string newVersUrl;

        #region instance 单例创建
        //程序内唯一静态变量
        public static WelrotroVersionDataList _instance;

        public static WelrotroVersionDataList GetInstance() {
            if (_instance == null) {
                _instance = new WelrotroVersionDataList();
            }
            return _instance;
        }

        #endregion

		public static string newVers = null;

		public void oldVersion()
		{
			ReadOldVersion(WelrotroCSVFile.GetInstance().LoadFile("welrotroVersion.csv"));
		}

        public void ReadOldVersion(string text)
        {
            if (text.Equals(string.Empty))
            {
                // Passes the packaged copy back through the same method, so its text takes the
                // parsing branch.
                TextAsset oldText = (TextAsset)Resources.Load("Text_Data/welrotroVersion", typeof(TextAsset));
                ReadOldVersion(oldText.ToString());
            }
            else
            {
                oldVersionData = new ArrayList();
                oldVersionData = ReadVersionData(text);
            }
        }



        public void InitNewVersionData(string newdata)
        {
            newVersionData = new ArrayList();
            newVersionData = ReadVersionData(newdata);
        }

        /// <summary>
        /// 读取版本文件
        /// </summary>
        /// <param name="versionData"></param>
        private ArrayList ReadVersionData(string versionData)
        {
            ArrayList list = new ArrayList();
            WelrotroVersionData data;

            versionData = versionData.Replace("\r\n", "\r");
            versionData = versionData.Replace("\n", "\r");

            string[] text = versionData.Split('\r');
            // Starts at 1 to skip the header line.
            for (int i = 1; i < text.Length; i++)
            {
                if (text[i].Equals(string.Empty))
                {
                    continue;
                }

                data = new WelrotroVersionData();

                // Each row needs ten semicolon-separated fields, indices 0 to 9, or the indexing
                // throws.
                string[] textArr = text[i].Split(';');
                data.fileName = textArr[0];

                // Type names must match exactly, so assetbundle and bytes must be lower case, and
                // any unknown name becomes NONE.
                if (textArr[1].Equals("APK"))
                {
                    data.fileType = WelrotroVersionData.VESION_FILE_TYPE.APK;
                }
                else if (textArr[1].Equals("CSV"))
                {
                    data.fileType = WelrotroVersionData.VESION_FILE_TYPE.CSV;
                }
                else if (textArr[1].Equals("assetbundle"))
                {
                    data.fileType = WelrotroVersionData.VESION_FILE_TYPE.ASSET;
                }
                else if (textArr[1].Equals("bytes"))
                {
                    data.fileType = WelrotroVersionData.VESION_FILE_TYPE.BYTES;
                }
                else
                {
                    data.fileType = WelrotroVersionData.VESION_FILE_TYPE.NONE;
                }
                
                data.CSVSkipLine = textArr[2];
                data.version = textArr[3];
                data.language = textArr[4];
                data.supportMultScreen = textArr[5];
                data.channel = textArr[6];
                data.URL = textArr[7];
                // Column 8 must parse as an integer; 0 sets promptsUser to true and any other
                // number sets it to false.
                if (System.Int32.Parse(textArr[8]) == 0)
                {
                    data.promptsUser = true;
                }
                else
                {
                    data.promptsUser = false;
                }
                data.localPath = textArr[9];
                list.Add(data);
            }

            return list;
        }


		//检查大的APK版本的更新
		public bool CheckAPKVersion()
		{
			WelrotroVersionData oldApk = GetAPKVersionData (oldVersionData);
			WelrotroVersionData newApk = GetAPKVersionData (newVersionData);
			// If either list lacks an APK row, this logs and returns false, and the caller then
			// goes on with the per-file check.
			if (oldApk == null || newApk == null)
			{
				WelrotroLog.Debug("CheckAPKVersion has Errow !!!");
				return false;
			}

			// Only the first dot-separated number is compared: old 1.4.2 against new 2.0.0 returns
			// true, and against new 1.9.0 returns false.
			string[] oldParts = oldApk.version.Split('.');
			string[] newParts = newApk.version.Split('.');
			if(int.Parse(oldParts[0]) < int.Parse(newParts[0])){
				return true;
			}
			return false;
		}

		public WelrotroVersionData GetAPKVersionData(ArrayList list)
		{
			WelrotroVersionData data;
			for(int i = 0;i < list.Count;i ++){
				data = (WelrotroVersionData)list[i];
				// Returns the first APK row, or null when there is none.
				if(data.fileType == WelrotroVersionData.VESION_FILE_TYPE.APK){
					return data;
				}
			}
			return null;
		}

        /// <summary>
        /// 查找更新的文件
        /// </summary>
        /// <returns></returns>
        public ArrayList CheckNewFile()
        {
            ArrayList list = new ArrayList();

            WelrotroVersionData oldData;
            WelrotroVersionData newData;

            bool isNew = true;

            //查找更新的文件
            for (int i = 0; i < newVersionData.Count; i++)
            {
                newData = (WelrotroVersionData)newVersionData[i];
                isNew = true;

                // A new entry is skipped when an old entry with the same name has the same
                // version, or when the new entry is 1.0.0 and its name is already listed. With old
                // text.csv at 1.0.2, a new 1.0.3 is kept and a new 1.0.0 is not; a name absent
                // from the old list is always kept.
                for (int j = 0; j < oldVersionData.Count; j++)
                {
                    oldData = (WelrotroVersionData)oldVersionData[j];

					if(newData.fileName.Equals(oldData.fileName)
						&& newData.version.Equals(oldData.version)){
						isNew = false;
					}

					if(newData.fileName.Equals(oldData.fileName)
					   && newData.version.Equals("1.0.0")){
						isNew = false;
					}
                }
                if (isNew)
                {
                    list.Add(newData);
                }
            }

            return list;
        }

		public string GetOldFileVersion(string name)
		{
			WelrotroVersionData oldData;
			for (int j = 0; j < oldVersionData.Count; j++)
			{
				oldData = (WelrotroVersionData)oldVersionData[j];
				if(oldData.fileName.Equals(name)){
					// Returns version_name, e.g. 1.0.3_text.csv, which matches how downloaded CSV
					// copies are saved; version 1.0.0 returns null, as does an unknown name.
					if(oldData.version.Equals("1.0.0")){
						return null;
					}
					return oldData.version + "_" + name;
				}
			}
			return null;
		}

		public WelrotroVersionData GetOldFileVersionData(string name)
		{
			// A null name returns null; otherwise the result is the first entry with that name, or
			// null if none matches.
			if(name == null){
				return null;
			}
			WelrotroVersionData oldData;
			for (int j = 0; j < oldVersionData.Count; j++)
			{
				oldData = (WelrotroVersionData)oldVersionData[j];
				if(oldData.fileName.Equals(name)){
					return oldData;
				}
			}
			return null;
		}
    }
}
