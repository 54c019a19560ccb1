/*
 * Reveals a label's text one character at a time. StartStory must run before the cell is active,
 * because Update reads the cached text.
 */
using UnityEngine;

public class GuideStoryCell : MonoBehaviour {

	public UnityEngine.UI.Text messageLabel;

	string messageString;
	int messageNowIndex;
	[HideInInspector]
	public bool isStoryOver;


	public static float labelOutTimeInterval = 0.1f;
	float labelOutTime;

	public void StartStory()
	{
		isStoryOver = false;
		if(messageLabel == null)
		{
			StoryOver();
			return;
		}
		// The text is cached only once, so later restarts replay the first text.
		if(messageString == null)
		{
			messageString = messageLabel.text;
		}
		messageNowIndex = 0;
		labelOutTime = 0;
		messageLabel.text = string.Empty;
	}

	public void StoryOver()
	{
		if(messageLabel != null && messageString != null)
		{
			messageLabel.text = messageString;
		}
		isStoryOver = true;
	}

	void Update()
	{
		if(isStoryOver == false)
		{
			if(messageNowIndex >= messageString.Length)
			{
				StoryOver();
				return;
			}


			// At most one character appears per frame. With 0.25 s frames the timer goes 0.25 →
			// 0.15 left, then 0.4 → 0.3, so leftover time carries over.
			labelOutTime += Time.deltaTime;
			if(labelOutTime >= labelOutTimeInterval)
			{
				labelOutTime -= labelOutTimeInterval;
				messageNowIndex += 1;

				messageLabel.text = messageString.Substring(0 ,messageNowIndex);
			}
		}
	}
} 
