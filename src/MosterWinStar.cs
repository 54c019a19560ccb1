/*
 * Plays the level-win star animation on two Spine skeletons. Start reads the star count and level
 * from maplevelwin, and PlayStarAnimation picks animation names by count, hooks Spine event
 * handlers on the second skeleton and plays a matching sound. The handlers set
 * maplevelwin.isStarFinish when the animation signals its end and play a sound for each star
 * event. For three stars they also switch to a looping repeat clip.
 */
using UnityEngine;

public class MosterWinStar : MonoBehaviour {
	//无星星、一星星、两星星、三星星超时使用、三星星不超时使用
	//	/[0,1,2,3,4]
	[HideInInspector]
	public int startnumber = 0;
	//不同的星星动画
	public SkeletonAnimation[] WinstarList;

	public MapLevelWin maplevelwin;
	[HideInInspector]
	public int level = 0; //def [10,99]
	private int starCount;
	// Use this for initialization
	void Start () {
		// A star count outside 0 to 3 matches no branch, so no animation name is set and
		// isStarFinish is not set by this class at start.
		startnumber = maplevelwin.battleLogic.levelStar;
		level = maplevelwin.levelID;
		PlayStarAnimation();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void PlayStarAnimation()
	{
		//星星
		if (startnumber == 1)
		{
			WinstarList[0].AnimationName = "1STAR";
			WinstarList[1].AnimationName = "1STAR1";
			WinstarList [1].state.Event += EventDelegate;
			WelroTro.WelrotroAudioSource.GetInstance ().PlaySoundOnName("UI_OutMatch_Stars1");
		}
		if(startnumber == 2)
		{
			WinstarList[1].AnimationName = "2STAR1";
			WinstarList[0].AnimationName = "2STAR";
			WinstarList [1].state.Event += EventDelegate;
			WelroTro.WelrotroAudioSource.GetInstance ().PlaySoundOnName("UI_OutMatch_Stars2");
		}
		if (startnumber == 3)
		{
			WinstarList[1].AnimationName = "3STAR1";
			WinstarList[0].AnimationName = "3STAR";
			WinstarList [1].state.Event += EventDelegate;
			// Only the three-star case listens for the go event that starts the looping repeat
			// clip.
			WinstarList [1].state.Event += RepeatEventDelegate;
			WelroTro.WelrotroAudioSource.GetInstance ().PlaySoundOnName("UI_OutMatch_Stars3");
		}
		if(startnumber == 0)
		{
			//0星的时候直接播放结束

			WinstarList[1].AnimationName = "animation";
			WinstarList[0].AnimationName = "animation";
			// With no star events to wait for, completion is flagged at once.
			maplevelwin.isStarFinish = true;
		}
	}
	//动画播放进度回调 （获取到事件名称 ）

	public void EventDelegate (Spine.AnimationState state, int trackIndex, Spine.Event e) 
	{
		// Event names are lowercased before comparing, so the match ignores case.
		if(e.String.ToLower().Equals("staranimfinish")) 
		{
			maplevelwin.isStarFinish = true;
		} 
		else if(e.String.ToLower().Equals("one")) 
		{
			WelroTro.WelrotroAudioSource.GetInstance ().PlaySoundOnName("UI_OutMatch_Stars1");
			Debug.Log ("11111111111111");
			
		}
		else if (e.String.ToLower().Equals("two"))
		{
			WelroTro.WelrotroAudioSource.GetInstance ().PlaySoundOnName("UI_OutMatch_Stars2");
			Debug.Log ("2222222222");
		}
		else if (e.String.ToLower().Equals("three"))
		{
			WelroTro.WelrotroAudioSource.GetInstance ().PlaySoundOnName("UI_OutMatch_Stars3");
			Debug.Log ("333333333333333333333");
		}
	}
	
	//动画播放进度回调 （获取到事件名称 ）
		public void RepeatEventDelegate (Spine.AnimationState state, int trackIndex, Spine.Event e) 
		{
			if(e.String.ToLower().Equals("go"))
			{
				// Turns on looping and switches to the repeat clip, which keeps cycling after the
				// three-star sequence.
				WinstarList[1].loop =  true;
				WinstarList [1].AnimationName = "3STAR1repeat";
			}
	}
	//动画播放次数的回调（获取到动画播放的次数）
	public void CompleteDelegate (Spine.AnimationState state, int trackIndex, int loopCount) 
	{
		WinstarList[1].loop =  true;
		WinstarList [1].AnimationName = "3STAR1repeat";
	}
}
