/*
 * Holds a monster's ID, display name and x/y position.
 */
using UnityEngine;


namespace WelroTro.Data.Level
{
	public class MosterShowData
	{
		public int ID;
		
		//名字用于显示
		public string name;
		
		public float x;
		public float y;
	}
}
