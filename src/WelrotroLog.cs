/*
 * A static logger that keeps the latest MAX_ITEM_COUNT entries from info, warn and error in
 * itemList and rebuilds the log text after every add; Debug skips that list.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("WelroTro/WelrotroLog")]
public class WelrotroLog : MonoBehaviour {
    public bool m_showLog = false;
    public bool m_showButton = false;
	
	public static int MAX_ITEM_COUNT = 20;
	private static ArrayList itemList = new ArrayList();
	private static string log = string.Empty;
	
	public static void Debug(string text){
		string type = "Debug";
		addLogToConsole(type, text);
	}
	
	public static void info(string text){
		string type = "Info";
		addLogToConsole(type, text);
        addLogToView(type, text);
	}
	
	public static void warn(string text){
		string type = "Warn";
		addLogToConsole(type, text);
        addLogToView(type, text);
	}
	
	public static void error(string text){
		string type = "Error";
		addLogToConsole(type, text);
        addLogToView(type, text);
	}
	
	private static void addLogToConsole(string type, string text){
		
		if(type.CompareTo("Debug") == 0){
		}else if(type.CompareTo("Info") == 0){
		}else if(type.CompareTo("Warn") == 0){
		}else if(type.CompareTo("Error") == 0){
		}else{
		}
		
	}
	
	private static void addLogToView(string type, string text){
		
		// Once the list is full, the oldest item object is taken off the front, overwritten and
		// appended, so the count never drops and no new item is allocated.
		if(itemList.Count < MAX_ITEM_COUNT){
			WelroTro.WelrotroLogItem item = new WelroTro.WelrotroLogItem(type, text);
			itemList.Add(item);
		}else{
			WelroTro.WelrotroLogItem item = (WelroTro.WelrotroLogItem)itemList[0];
			itemList.Remove(item);
			item.m_type = type;
			item.m_text = text;
			itemList.Add(item);
		}
		
		// Rebuilt from scratch each time as Type : text lines joined by newlines, e.g. Info : a
		// followed by Warn : b.
		log = string.Empty;
		foreach(WelroTro.WelrotroLogItem item in itemList){
			if(log.CompareTo(string.Empty) != 0){
				log += "\n";
			}
			log = log + item.m_type + " : " + item.m_text;
		}
		
	}
	
}
