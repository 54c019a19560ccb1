/*
 * Plays a sequence of story cells for the current guide step, advancing on taps, then completes
 * that step through GuideViewManager. Start hides every cell and the main canvas, then shows the
 * first cell. A tap first finishes a cell that is still typing, and only a later tap moves on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GuideStoryPanel : MonoBehaviour , IPointerDownHandler {

	public static float CellLiveTimeMin = 0;

	public GuideStoryCell[] storyCells;


	int nowStoryIndex = -1;

	System.DateTime nowCellLiveTime;

	GuideSelectObject guideObject;




	// Use this for initialization
	void Start () {


		//startShow
		for(int i = 0 ; i < storyCells.Length; ++i)
		{
			storyCells[i].gameObject.SetActive(false);
		}

		guideObject = GuideViewManager.GetNowGuideObject();
		if(guideObject == null)
		{
			CompleteGuideStory();
            return;
		}

		GuideViewManager.instance.HiddenForStoryGuide();
		ToNextIndex();

	}

	void CompleteGuideStory()
	{
		// Without a guide object nothing is restored or completed.
		if(guideObject != null)
		{

			Debuger.Log("guideObject.type = " + guideObject.type);
			GuideViewManager.instance.ShowHiddenObjectForStoryGuide();
			GuideViewManager.instance.CompleteGuideWithTypeAndStep(guideObject.guideType, guideObject.guideStep);
		}
	}
	
	public void OnPointerDown (PointerEventData eventData) {

		if(nowStoryIndex < 0 || storyCells == null || nowStoryIndex >= storyCells.Length)
		{
			CompleteGuideStory();
			return;
		}

		if (storyCells[nowStoryIndex].isStoryOver == false)
		{
			storyCells[nowStoryIndex].StoryOver();
		}
		else
		{
			// CellLiveTimeMin is counted in milliseconds since the cell was shown; at 0, any tap
			// after typing ends advances.
			if((System.DateTime.Now - nowCellLiveTime).TotalMilliseconds >= CellLiveTimeMin)
			{
				ToNextIndex();
			}
		}
	}

	public void ToNextIndex()
	{
		nowStoryIndex += 1;
		if(storyCells == null || nowStoryIndex >= storyCells.Length)
		{
			CompleteGuideStory();
			return;
		}
		nowCellLiveTime = System.DateTime.Now;
		storyCells[nowStoryIndex].StartStory();
		storyCells[nowStoryIndex].gameObject.SetActive(true);
		// Only the previous cell is hidden, which keeps one cell visible at a time.
		if(nowStoryIndex > 0)
			storyCells[nowStoryIndex - 1].gameObject.SetActive(false);
	}
}
