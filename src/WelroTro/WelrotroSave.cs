/*
 * Thin static wrapper over PlayerPrefs. The getters return the PlayerPrefs defaults (0, 0.0 or an
 * empty string) for missing keys. The setters and DeleteAll write to disk at once unless
 * immediateSave is false, which lets callers batch several writes and then call Save; DeleteKey
 * never saves by itself.
 */
using UnityEngine;

namespace WelroTro{
	/// <summary>
	/// 保存数据类
	/// </summary>
	public class WelrotroSave {
		
		public static bool HasKey(string key){
			return PlayerPrefs.HasKey(key);
		}
		
		public static int GetInt(string key){
			return PlayerPrefs.GetInt(key);
		}
		
		public static float GetFloat(string key){
			return PlayerPrefs.GetFloat(key);
		}
		
		public static string GetString(string key){
			return PlayerPrefs.GetString(key);
		}
		
		public static void SetInt(string key, int value, bool immediateSave = true){
			PlayerPrefs.SetInt(key, value);
			if(immediateSave){
				Save();
			}
		}
		
		public static void SetFloat(string key, float value, bool immediateSave = true){
			PlayerPrefs.SetFloat(key, value);
			if(immediateSave){
				Save();
			}
		}
		
		public static void SetString(string key, string value, bool immediateSave = true){
			PlayerPrefs.SetString(key, value);
			if(immediateSave){
				Save();
			}
		}
		
		public static void DeleteAll(bool immediateSave = true){
			PlayerPrefs.DeleteAll();
			if(immediateSave){
				Save();
			}
		}
		
		public static void DeleteKey(string key){
			PlayerPrefs.DeleteKey(key);
		}
		
		public static void Save(){
			PlayerPrefs.Save();
		}
	}
}
