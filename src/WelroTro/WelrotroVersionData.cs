/*
 * One entry of a version list: a file's name, type, version, language, URL and local folder, plus
 * GetAddPath to build the file's relative folder.
 */
using System;

namespace WelroTro
{
	public class WelrotroVersionData
	{
        public enum VESION_FILE_TYPE
        {
			APK,  //如果是大版本，将会进行提示
			CSV,
			ASSET,
			BYTES,
			NONE
        }

		//文件名
		public string fileName;

		//文件类型
		public VESION_FILE_TYPE fileType;

		//文件跳过行数
		public string CSVSkipLine;

		//文件版本
		public string version;

		//支持语言
		public string language;

		//支持多个分辨率
		public string supportMultScreen;

		//支持多个渠道
		public string channel;

		//更新URL地址
		public string URL;

		//是否提示
		public bool promptsUser;

		//本地路径
		public string localPath;

		public string GetAddPath()
		{
			string path = string.Empty;
			// x marks an unused column: localPath csv with language x gives csv/, and x in both
			// gives an empty path.
			if(!localPath.Equals("x")){
				path = path + localPath + "/";
			}
			if(!language.Equals("x")){
				path = path + language + "/";
			}
			return path;
		}
	}
}
