/*
 * Slides this object vertically between two page positions, easing it toward the chosen target a
 * fraction of the remaining distance each frame once a move starts.
 */
using UnityEngine;

public class NEWhuadong : MonoBehaviour
{
	public ActiveUI activeui;
	private float smooth=6.0f;
	public float Changescreen;
	public int nowIndex=1;
	public bool moveOver=true;
	public Vector3 nowTargetPos= new Vector3(0,3266,0);

	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
		UpDatePostion();
	}
	
	private void UpDatePostion()
	{
		if(moveOver){return;}
		this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, nowTargetPos, Time.deltaTime*smooth);
	}
	//根据所在的ID移动
	public void MoveToIndex(int newIndex)
	{
		// Repeating the current page starts no movement.
		if(nowIndex==newIndex){return;}
		nowIndex=newIndex;
		// Index 1 gives y = 3266 + 901 = 4167; index 0 gives 3266.
		nowTargetPos= new Vector3(0,3266+(nowIndex*901),0);
		moveOver=false;
	}
	//左按钮
	public void ClickLeftPageButton()
	{
		MoveToIndex(1);
	}
	//右按钮
	public void ClickRightPageButton()
	{
		MoveToIndex(0);
	}
}
