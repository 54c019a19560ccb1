/*
 * One row of Text_Data.csv: the key from column 0 and the remaining columns in their order.
 */
using System.Collections;

namespace WelroTro{
	/// <summary>
	/// 语言文档数据
	/// </summary>
	public class WelrotroTextData{
		
		public string textKey;
		public ArrayList textValues;
		
		public WelrotroTextData(){
			textValues = new ArrayList();
		}
		
	}
}
