/*
 * A mutable pair of log type and text; WelrotroLog overwrites and reuses these objects.
 */
using UnityEngine;

namespace WelroTro{
	public class WelrotroLogItem{
		
		public string m_type;
		public string m_text;
		
		public WelrotroLogItem(string type, string text){
			m_type = type;
			m_text = text;
		}
	}
}
