/*
 * Shows an integer as a row of digit sprites. numSprite shows the ones digit, and clones of it,
 * parented under it, show the higher digits to its left. sprites lists every renderer so
 * SetSortingOrder can set them all.
 */
using UnityEngine;
using System.Collections;

/*
 * 显示棋盘数字类
 */ 
public class BlockAttachmentNum : MonoBehaviour {

	public SpriteRenderer numSprite;
	private int nowNum;

	public ArrayList sprites = new ArrayList();

	/// <summary>
	/// The horizontal gap between neighbouring digits.
	/// </summary>
	public static Vector3 posOfDis = new Vector3(0.25F,0,0);

	public void ShowNum(int newNum)
	{
		// An unchanged number keeps its digits and their renderers for SetSortingOrder.
		if(nowNum==newNum) return;
		sprites.Clear();
		// The old number's digit clones go at once, so numSprite is cloned below without them.
		for(int i=numSprite.transform.childCount-1;i>=0;i--)
		{
			DestroyImmediate(numSprite.transform.GetChild(i).gameObject);
		}
		nowNum = newNum;
		
		int restNum = nowNum;
		
		Vector3 sourcePos = Vector3.zero;
		
		numSprite.transform.localPosition = sourcePos;
		
		sprites.Add(numSprite);

		// Takes off the lowest digit; subtracting it first makes the division by 10 exact.
		int digit = restNum%10;
		restNum -= digit;
		restNum /= 10;
		
		numSprite.sprite = WelroTro.WelrotroSprite.LoadSprite("num_"+digit, "PublicTexture");
		
		int digitCount = 0;
		
		GameObject lastNumSpriteObj = numSprite.gameObject;
		while(restNum>0)
		{
			digitCount ++;
			digit = restNum%10;
			restNum -= digit;
			restNum /= 10;
			GameObject digitObj = Instantiate(lastNumSpriteObj) as GameObject;
			lastNumSpriteObj = digitObj;
			digitObj.transform.parent = numSprite.transform;
			// Each higher digit sits 0.25 further left, in numSprite's local units.
			digitObj.transform.localPosition = - posOfDis * digitCount;
			digitObj.GetComponent<SpriteRenderer>().sprite = WelroTro.WelrotroSprite.LoadSprite("num_"+digit, "PublicTexture");
			digitObj.transform.localScale = Vector3.one;
			sprites.Add(digitObj.GetComponent<SpriteRenderer>());
		}
		// Shifting numSprite right puts the leading digit at the start point. For 123, digitCount
		// is 2: numSprite moves to x = 0.5 and its children at -0.25 and -0.5 land at 0.25 and 0.
		numSprite.transform.localPosition = sourcePos + posOfDis * digitCount;
	}

	public void SetSortingOrder(int newOrder)
	{
		for(int i=0;i<sprites.Count;i++)
		{
			SpriteRenderer sr = (SpriteRenderer)sprites[i];
			sr.sortingOrder = newOrder;
		}
	}
}
