/*
 * Runs the update check and the download chain, and reports progress through the static
 * versionType. CheckVersion fetches the server version list. If the server's major version is not
 * newer, compVersion collects the changed files and downloadFile handles them one at a time from
 * the head of changeFileList: CSV files over HTTP, other types through Unity's cache. Each success
 * removes the head and calls downloadFile again, any failure sets UPDATED_DEFEATED and halts the
 * chain, and an empty list saves the server list locally and reloads dependent data.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using UnityEngine;
using System.Threading;
using System.Collections;
using System.Collections.Generic;


namespace WelroTro
{
    public class WelrotroVersionUpdate : MonoBehaviour
    {
        private WelrotroVersionUpdate()
        {
            changeFileList = new ArrayList();
        }

		public enum VERSION_TYPE
		{
			NOTHAVE_DIRECTORY, //没有本地文件夹
			DETECTION_VERSION,  //检测文件是否更新
			DIRECTORY_UPDATED,  //有更新
			UPDATED_SUCCEED,    //更新成功
			UPDATED_DEFEATED	//更新失败
		};

		/// <summary>
		/// Each step of the chain sets this, and a failure leaves it at UPDATED_DEFEATED.
		/// </summary>
		public static VERSION_TYPE versionType;

        Timer timer;

        /// <summary>
        /// Queue of WelrotroVersionData still to fetch; the file in progress is at index 0.
        /// </summary>
        ArrayList changeFileList;

        //获取远程配置的文件
        public static string URL0 = "https://update.example/Apps/ArmyClicker/Server0/v0.0.1/Update/versionUpdata.csv";
		public static string URL1 = "https://update.example/Apps/ArmyClicker/Server1/v0.0.1/Update/versionUpdata.csv";
        public static string URL2 = "https://update.example/Apps/ArmyClicker/Server2/v0.0.1/Update/versionUpdata.csv";

        //使用下来的是最新的文件数据
        private static string newData = null;

        //文件总数
        public static int AllFileNumber;

        //下载的文件数
        public static int FileNumber;
		void Start() {
			// Reset at start; it rises only in downloadFileCallback, so it counts saved CSV files.
			FileNumber = 0;
            _instance = this;
		}

        void Update()
        {

        }

        public static string URLTEXT;
        
		#region instance 单例创建
		//程序内唯一静态变量,由BoosoVersionUpdate.cs赋值，版本更新能监听状态的入口
		public static WelrotroVersionUpdate _instance;

		public static WelrotroVersionUpdate GetInstance() {
			return _instance;
		}

        #endregion

        


		void OnApplicationPause (bool pauseStatus)
		{
			// pauseStatus false means the app has resumed, so the check runs again on each return
			// to the foreground.
			if(!pauseStatus){
				CheckVersion();
			}
		}



        /// <summary>
        ///  【检查版本】
        /// </summary>
        public void CheckVersion()
        {
			//读取默认的包中的资料
			PackAgeDataList.GetInstance();
			// Records the packaged asset data before the request, so that ReloadData can compare
			// it with the data read after the update.
			WWWLoadAssets.GetInstance().nowGameAssetsData = PackAgeDataList.GetInstance().packAgeDataList;
			WelrotroHttp.instance().send(URL0, null, checkNewVersionCallback, null, false);
        }

        private void checkNewVersionCallback(bool success, string text, string error)
        {
            if (!success || text == null || text.Equals(string.Empty))
            {
                WelrotroLog.Debug("WelrotroVersionUpdate: Check New Version Callback Error.");
                versionType = VERSION_TYPE.UPDATED_DEFEATED;
                return;
            }

            // Kept so the whole server list can be written as the new local welrotroVersion.csv
            // once every file is in.
            newData = text;

            WelrotroVersionDataList.GetInstance().InitNewVersionData(text);
			// A newer major version ends here with only a log entry, and no file download starts.
			if(!WelrotroVersionDataList.GetInstance().CheckAPKVersion()){
				compVersion();
			}else {
				//提示更新大版本
				WelrotroLog.Debug("更新大版本");
			}

        }

        void compVersion()
        {
            //获取更新的文件清单
            changeFileList = WelrotroVersionDataList.GetInstance().CheckNewFile();

            if (changeFileList.Count <= 0)
            {
				versionType = VERSION_TYPE.UPDATED_SUCCEED;
                return;
            }

            //获取所有改变的文件数
            AllFileNumber = changeFileList.Count;

            WelrotroVersionData fileData;

            bool promptsUser = false;

            for (int i = 0; i < changeFileList.Count; i++)
            {
                fileData = (WelrotroVersionData)changeFileList[i];
                // One entry that needs a prompt stops the automatic download and leaves
                // DETECTION_VERSION.
                if (fileData.promptsUser)
                {
                    promptsUser = true;
                    break;
                }
            }

            if (promptsUser)
            {
                versionType = VERSION_TYPE.DETECTION_VERSION;
                return;
            }
            else
            {
                downloadFile();

				versionType = VERSION_TYPE.DIRECTORY_UPDATED;
            }
        }

		private IEnumerator DownloadResource(string pathURL, int versionNumber)
		{
			float time = Time.time;
			// Waits for Caching.ready for about three seconds, one frame at a time, and then
			// continues regardless.
			while (!Caching.ready)
			{
				if((Time.time - time) > 3){
					WelrotroLog.Debug("Caching Not ready");
					break;
				}
				yield return null;
			}

			WWW www = WWW.LoadFromCacheOrDownload(pathURL, versionNumber);
			
			yield return www;
			
			// On error the head stays in the list and the chain stops.
			if (www.error != null)
			{
				WelrotroLog.Debug("WelrotroVersionUpdate: Download Resource Error " + www.error);
				versionType = VERSION_TYPE.UPDATED_DEFEATED;
				yield break;
			}

			// The next file starts before this bundle is unloaded; Unload(false) keeps any objects
			// already loaded from it.
			changeFileList.RemoveAt(0);
			downloadFile();

			
			//解决内存问题
			AssetBundle bundle = www.assetBundle;
			if (bundle != null)
				bundle.Unload (false);
			Resources.UnloadUnusedAssets ();
            GC.Collect();
		}

		public void aaaa(bool success, GameObject obj, string error)
		{
			WelrotroLog.Debug("aaaa");
		}

        //【文件】
        public void downloadFile()
        {
            //如果最后一个文件存储玩了，已经存储成功了，就会直接回调函数，保存文件
            if (changeFileList == null || changeFileList.Count <= 0)
            {
                //取到最新版本的文件存储到本地！！
                WelrotroCSVFile.GetInstance().CreateFile("welrotroVersion.csv", newData,PathURL());
				versionType = VERSION_TYPE.UPDATED_SUCCEED;
                // Reloads the local list from the file just written, so the old and new lists now
                // match.
                WelrotroVersionDataList.GetInstance().oldVersion();
                ReloadData();
                return;
            }

			versionType = VERSION_TYPE.DIRECTORY_UPDATED;

            WelrotroVersionData fileData = (WelrotroVersionData)changeFileList[0];

			WelrotroLog.Debug("downloadFile : versionData  ====  " + fileData.fileName);

			if(fileData.fileType != WelrotroVersionData.VESION_FILE_TYPE.CSV){
				// The cache version is the version with its dots removed, so 1.2.3 becomes 123;
				// int.Parse throws if any part is not numeric.
				StartCoroutine(DownloadResource(fileData.URL,int.Parse(fileData.version.Replace(".", ""))));
            }else{
                WelrotroHttp.instance().send(fileData.URL,null, downloadFileCallback,null,false);
            }

        }

		private void downloadFileCallback(bool success, string text, string error)
		{
			if (!success || text == null || text.Equals(string.Empty))
			{
				WelrotroLog.Debug("WelrotroVersionUpdate: Check New Version Callback Error.");
				versionType = VERSION_TYPE.UPDATED_DEFEATED;
				return;
			}

			//这里是将更改的文件进行缓存处理
			FileNumber ++;

			//首先确定文件名 
			string fileName = ((WelrotroVersionData)changeFileList[0]).version + "_"+((WelrotroVersionData)changeFileList[0]).fileName;

			// The file is saved as version_name, e.g. 1.0.3_text.csv, under persistentDataPath
			// plus GetAddPath, such as csv/en/.
			string addPath = ((WelrotroVersionData)changeFileList[0]).GetAddPath();
			// Rejects a name or folder that would land outside persistentDataPath, such as a
			// language column of ../.., before anything is written.
			if (!IsInsideBase(PathURL(), addPath, fileName))
			{
				WelrotroLog.Debug("WelrotroVersionUpdate: Invalid file path " + fileName);
				versionType = VERSION_TYPE.UPDATED_DEFEATED;
				return;
			}
			
			//存取更新的文件到本地
			WelrotroCSVFile.GetInstance().CreateFile(fileName,text,PathURL() + addPath);

			//删除旧版本的文件,然后加载新文件
			string oldFileName = WelrotroVersionDataList.GetInstance().GetOldFileVersion (((WelrotroVersionData)changeFileList[0]).fileName);

			// The old list still holds the pre-update versions at this point, so this names the
			// previous cached copy; null means there is nothing to delete.
			if(oldFileName != null)
			WelrotroCSVFile.GetInstance().DeleteOldFile(oldFileName);

			changeFileList.RemoveAt(0);

			downloadFile();
		}

		private void ReloadData()
		{
			WelrotroTextList.instance().ReLoadData();

			PackAgeDataList.GetInstance();
			WWWLoadAssets.GetInstance().newGameAssetsData = PackAgeDataList.GetInstance().packAgeDataList;

			WWWLoadAssets.GetInstance().CompareAssetsData ();

		}
		
        private static bool IsInsideBase(string baseDir, string relativeDir, string fileName)
        {
            try
            {
                // The root gets a trailing separator, so a sibling folder such as files2 is not
                // taken to be inside files.
                string root = Path.GetFullPath(baseDir);
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    root += Path.DirectorySeparatorChar;
                }
                string full = Path.GetFullPath(Path.Combine(Path.Combine(baseDir, relativeDir), fileName));
                // An ordinal prefix test on fully resolved paths, so .. segments are resolved
                // before the check; any exception from an invalid path returns false.
                return full.StartsWith(root, StringComparison.Ordinal);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public string PathURL()
        {
            // Ends with a slash so that names and relative folders can be appended directly.
            return Application.persistentDataPath+"/";
        }


	}
}
