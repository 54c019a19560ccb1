/*
 * Binds the main map canvas to the guide system. It registers its own objects with
 * GuideViewManager for the story steps and the inspector-set steps, and removes the same
 * registrations on destroy. It hides a set of objects while a story plays and shows or locks the
 * function buttons according to the highest open level. Unlock levels come from a comma-separated
 * config string parsed in Awake, which Unity runs before OnEnable and Start, where the buttons are
 * refreshed.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideMainCanvas : MonoBehaviour 
{
	// 这一组里面的物体剧情播放时会关闭避免干扰剧情镜头 剧情播放完成又会重新显示
	public GameObject[] hiddenObjects;
	
	
	
	/// <summary>
	/// Story steps whose guide content goes under mapGuideCanvasParent; the set and remove methods
	/// both walk this list, so their registrations match.
	/// </summary>
	private static GuideDataManager.MainGuideStep[] StoryInMapGuideSteps = new GuideDataManager.MainGuideStep[]
	{
		GuideDataManager.MainGuideStep.StoryMother,
		GuideDataManager.MainGuideStep.StoryHamsters,
		GuideDataManager.MainGuideStep.StoryXiaoyu,
		GuideDataManager.MainGuideStep.StoryBinqi,
		GuideDataManager.MainGuideStep.StoryDog,
		GuideDataManager.MainGuideStep.StoryWanwei,
		GuideDataManager.MainGuideStep.StoryMonkey,
		GuideDataManager.MainGuideStep.StoryCat,
		GuideDataManager.MainGuideStep.StoryParrot,
		GuideDataManager.MainGuideStep.StoryCrocodile,
		GuideDataManager.MainGuideStep.StoryElephant,
	};
	public Transform mapGuideCanvasParent;
	public Transform mainMapCamera;
	public Transform ManekiNekoCanvasParent;
	
	/// <summary>
	/// guideObjects, guideObjectTypes, guideTypes and guideSteps are parallel by index; null
	/// entries in guideObjects are skipped in both set and remove.
	/// </summary>
	public GameObject[] 						guideObjects;
	public GuideSelectObject.GuideSelectObjectType[] 				guideObjectTypes;
	public GuideDataManager.GuideType[] 		guideTypes;
	public GuideDataManager.MainGuideStep[] 	guideSteps;
	/// <summary>
	/// functionButtons, functionButtonsUnables and the parsed unlock levels are matched by index.
	/// </summary>
	public GameObject[] functionButtons;
	public GameObject[] functionButtonsUnables;
	public Text[] functionButtonsUnableTexts;
	private int[] functionUnLockLevel;
	
	
	private void Awake()
	{
		// Entry i of the config becomes the unlock level of button i; functionButtonsUnableTexts
		// needs at least as many entries as the config has numbers.
		string[] levelsstr = AssetResources.instance.guideConfig.Split(',');
		functionUnLockLevel = new int[levelsstr.Length];
		for(int i = 0 ; i < levelsstr.Length ; i++)
		{
			functionUnLockLevel[i] = int.Parse(levelsstr[i]);
			
			if(functionButtonsUnableTexts[i] != null)
			{
				functionButtonsUnableTexts[i].text = functionUnLockLevel[i]+"关开启";
			}
		}
		
	}
	
	void Start () 
	{
		CheckFunctionButtonEnable();  
	}
	
	void OnEnable()
	{
		CheckFunctionButtonEnable();
	}
	
	public void RemoveMainCanvasGuideObject()
	{
		for(int i = 0 ; i < StoryInMapGuideSteps.Length ; i++)
		{
			GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide,(int)StoryInMapGuideSteps[i]);
		}
		
		for(int i = 0 ; i < guideObjects.Length ; i++)
		{
			if(guideObjects[i] != null)
			{
				GuideViewManager.RemoveGuideObject(guideTypes[i],(int)guideSteps[i]);
			}
		}
		
		GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide,(int)GuideDataManager.MainGuideStep.StoryManekiNeko);
	}
	
	
	public void SetMainCanvasGuideObject()
	{
		for(int i = 0 ; i < StoryInMapGuideSteps.Length ; i++)
		{
			GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject,mapGuideCanvasParent.gameObject,GuideDataManager.GuideType.MainGuide,(int)StoryInMapGuideSteps[i]);
		}
		
		for(int i = 0 ; i < guideObjects.Length ; i++)
		{
			if(guideObjects[i] != null)
			{
				GuideViewManager.SetGuideObject(guideObjectTypes[i],guideObjects[i],guideTypes[i],(int)guideSteps[i]);
			}
		}
		
		GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject,ManekiNekoCanvasParent.gameObject,GuideDataManager.GuideType.MainGuide,(int)GuideDataManager.MainGuideStep.StoryManekiNeko);
		
		
		// 正常流程下游戏开始前相机的transform已经存在不为null
		if(mainMapCamera == null)
		{
			mainMapCamera = Camera.main.transform;
		}
	}
	
	
	public void HiddenForStoryGuide()
	{
		for(int i = 0 ; i < hiddenObjects.Length ; i++)
		{
			if(hiddenObjects[i] != null)
			{
				hiddenObjects[i].SetActive(false);
			}
		}
	}
	
	public void ShowHiddenObjectForStoryGuide()
	{
		for(int i = 0 ; i < hiddenObjects.Length ; i++)
		{
			if(hiddenObjects[i] != null)
			{
				hiddenObjects[i].SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// A button unlocks only when the highest open level is above its threshold, e.g. threshold 10
	/// stays locked at 10 and opens at 11. A button with a UIButtonAnimation and no locked
	/// placeholder stays visible and only has buttonEnable toggled; otherwise the button and its
	/// placeholder swap visibility.
	/// </summary>
	public void CheckFunctionButtonEnable()
	{
		int passLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
		for(int i = 0 ; i < functionButtons.Length ; i++)
		{
			if(functionButtons[i] != null)
			{
				UIButtonAnimation uiButtonAni = functionButtons[i].GetComponent<UIButtonAnimation>();
				if(uiButtonAni != null && functionButtonsUnables[i] == null)
				{
					if(passLevel > functionUnLockLevel[i])
					{
						uiButtonAni.buttonEnable = true;
					}
					else
					{
						uiButtonAni.buttonEnable = false;
					}
				}
				else
				{
					if(passLevel > functionUnLockLevel[i])
					{
						functionButtons[i].SetActive(true);
						if(functionButtonsUnables[i] != null)
						{
							functionButtonsUnables[i].SetActive(false);
						}
					}
					else
					{
						functionButtons[i].SetActive(false);
						if(functionButtonsUnables[i] != null)
						{
							functionButtonsUnables[i].SetActive(true);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Undoes every registration made by SetMainCanvasGuideObject.
	/// </summary>
	private void OnDestroy()
	{
		RemoveMainCanvasGuideObject();
	}
}
