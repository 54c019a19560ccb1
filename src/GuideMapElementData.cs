/*
 * Parses one ';'-separated record into a guide map element: level ID, element type, image name,
 * image read type and Y offset, in that order. The static readIndex is reset to 0 before each
 * parse; e.g. "12;1;x;0;0.5" gives level 12, an item element and fixY 0.5.
 */
using UnityEngine;

public class GuideMapElementData  
{
	public enum GuideMapElementImageReadType 
	{
		GuideMapElementImageReadTypeResourceLoad,//加载manager在resource中的手机道具图片
		GuideMapElementImageReadTypeAssetLoad//从网上加载道具icon
	}
	
	public enum GuideMapElementType
	{
		GuideMapElementTypeCharacter,
		GuideMapElementTypeItem,
		GuideMapElementTypeMonster,
		GuideMapElementTypeVIP,
		GuideMapElementTypeMAX,
	}
	
	public int 									levelID;
	public GuideMapElementType 					type;
	public string 								imageName;
	public GuideMapElementImageReadType			imageReadType;
	public float								fixY;
	
	
	public GuideMapElementData(string dataString)
	{
		readIndex = 0;
		string[] split = dataString.Split(';');
		
		levelID 	= 			int.Parse 	(split[readIndex++]);
		type 		= 			(GuideMapElementType)int.Parse 		(split[readIndex++]);
		imageName 	= 			split		[readIndex++];
		imageReadType = 	(GuideMapElementImageReadType)int.Parse(split[readIndex++]);
		fixY = float.Parse(split[readIndex++]);
		
	}
	
	public static int readIndex = 0;
}
