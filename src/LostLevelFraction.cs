/*
 * Counts a label toward battlefail.battleLogic.totalScore over about 60 frames. When the total
 * changes, Update restarts the count from the value now shown. Each frame's value is a linear step
 * from the start value, clamped to the target, and the text uses IntToStr.parse(num, 6, 0).
 */
using UnityEngine;
using UnityEngine.UI;

public class LostLevelFraction : MonoBehaviour {

	public Text text;

	int maxAnimFrame = 60;

	int originalNum;
	int nowNum;
	int targetNum;
	int runAnimFrame;
	int firstChange = 2;

	public bool changeLabelBackground;
	public RectTransform labelBackground;
	private bool changeLabelBg;

	public BattleFail battlefail;



	// Use this for initialization
	void Start () {
	changeNum(10);
	}
	
	/// <summary>
	/// Without animation the label jumps to num; with it, counting starts again from the value now
	/// displayed.
	/// </summary>
	void changeNum (int num,bool hasAnim=false) {

		if(!hasAnim)
		{
			originalNum = num;
			nowNum = num;
			targetNum = num;
			changeText(targetNum);
		}else{
			originalNum = nowNum;
			targetNum = num;
			runAnimFrame = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(battlefail.battleLogic.totalScore != targetNum)
		{
			changeNum(battlefail.battleLogic.totalScore,true);
		}

		if(nowNum == targetNum) return;
		int diffNum = targetNum - originalNum;
		float stepPerFrame = (float)diffNum/maxAnimFrame;
		// From 0 to 300 the step is 5, so frame 30 shows 150 and frame 60 shows 300; the first
		// frame shows the start value because runAnimFrame is incremented afterwards.
		int nextNum = (int)(stepPerFrame * runAnimFrame + originalNum);
		if(diffNum<0)
		{
			if(nextNum< targetNum)
			{
				nextNum = targetNum;
			}
		}
		if(diffNum>=0)
		{
			if(nextNum > targetNum)
			{
				nextNum = targetNum;
			}
		}
		runAnimFrame ++ ;
		// Text is rewritten only when the shown value actually changes.
		if(nowNum == nextNum) return;
		nowNum = nextNum;
		changeText(nowNum);
	}

	void changeText(int num)
	{
		text.text = IntToStr.parse(num, 6 ,0);
		changeLabelBg = true;
	}

}
