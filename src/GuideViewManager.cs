/*
 * Drives the tutorial overlay: game objects register as targets for a guide type and step, and the
 * current step from GuideDataManager decides which target is highlighted. Targets live in a
 * dictionary keyed like GuideSelectObject.guideKey. CheckGuideStep either starts a registered
 * target or leaves a placeholder, which a later SetGuideObject fills and starts. Starting raises
 * the target's layer or sorting, adds a background image and an animation prefab, and hooks the
 * target's button; the click restores the target, advances the step and checks the next one. Steps
 * that grant a character fetch it from the server instead.
 */
using System.Collections.Generic;
using System.Linq;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;


using UnityEngine;
using UnityEngine.UI;

public class GuideViewManager : MonoBehaviour {

	public static GuideViewManager instance
	{
		get
		{
			return _instance;
		}
	}
	private static GuideViewManager _instance = null;
	/// <summary>
	/// The instance and dictionary are set here so that registrations made from other components'
	/// Start find them; while instance is null, the static calls do nothing.
	/// </summary>
	void Awake()
	{
		_instance = this;
		guideObject = new Dictionary<string, GuideSelectObject>();
	}

	bool hasSetMainCanvasGuideObject = false;
	/// <summary>
	/// Runs at most once per manager.
	/// </summary>
	public void SetMainCanvasGuideObject()
	{
		if(hasSetMainCanvasGuideObject)
			return;
		hasSetMainCanvasGuideObject = true;
		guideMainCanvas.SetMainCanvasGuideObject();
	}

	void Start()
	{
		// Steps 0 and 1 have dedicated setups, and steps 2 to Max-1 go through the common check; a
		// step at or past Max starts nothing.
		int nowStep = GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);

		if(nowStep == 0)
		{
			SetFirstGuide();
		}
		else if(nowStep == 1)
		{
			SetFirstCameraGuide();
		}
		else if(nowStep > 1 && nowStep < (int)GuideDataManager.MainGuideStep.Max)
		{
			CheckGuideStep(GuideDataManager.GuideType.MainGuide , nowStep);
		}

	}

	void OnEnable()
	{
		// Resumes a start that StartGuideInShow deferred while this object was inactive.
		if(callStatShowWhenOnShow)
		{
			StartGuideInShow(nowGuideObject);
		}
	}


	//world
	private static int WorldGuideOrder = 12;

	//ui
	private static int UIGuideOrder = 3;

	/// <summary>
	/// Position handed to the map mover during the first two main-guide steps.
	/// </summary>
	private static Vector3 firstGuideCameraPosition = new Vector3(0, 12, -10);



	#region public static function

	public static GuideSelectObject GetNowGuideObject()
	{
		if(GuideViewManager.instance == null)
			return null;
		if(instance.nowGuideObject == null)
			return null;
		return instance.nowGuideObject;
	}

	public static void SetGuideObject(GuideSelectObject.GuideSelectObjectType type_, GameObject selectObject_, 
		GuideDataManager.GuideType guideType_, int guideStep_)
	{
		if(GuideViewManager.instance == null)
			return;
		int nowStep = GuideDataManager.instance.GetGuideStep(guideType_);
		// Registrations for a step already passed are dropped: at current step 5, step 3 is
		// ignored while 5 or 7 is kept.
		if(nowStep > guideStep_)
			return;
		GuideViewManager.instance.AddGuideObject(type_ , selectObject_, guideType_ , guideStep_);
	}

	public static void RemoveGuideObject(GuideDataManager.GuideType guideType_, int guideStep_)
	{
		if(GuideViewManager.instance == null)
			return;
		GuideViewManager.instance.RemoveGuideObjectFromCache(guideType_ , guideStep_);
	}

	public static RectTransform GetGuideUIAnimation(GuideDataManager.GuideType guideType_, int guideStep_)
	{

		string step = "" + guideStep_;
		if(guideType_ == GuideDataManager.GuideType.MainGuide)
			step = "" +(GuideDataManager.MainGuideStep)guideStep_;

		string prefabPath = "Prefabs/Guide/Guide_" + guideType_ + "_" + step;
		GameObject guidePrefab = Resources.Load(prefabPath) as GameObject;
		if(guidePrefab == null)
		{
			return null;
		}
		GameObject guideObj = GameObject.Instantiate(guidePrefab) as GameObject;
		return guideObj.GetComponent<RectTransform>();
	}

	#endregion


	#region member public valiable

	public Image UIGuideBackGroundPrefab;
	Camera		guideCamera;
	GameObject	guide3DObject;
	GameObject guideUIObject;
	public GameObject guideUIBackground;


	/// <summary>
	/// Holds registered targets and placeholders, keyed by guide type name plus step.
	/// </summary>
	Dictionary<string, GuideSelectObject>	guideObject;

	//now show .
	GuideSelectObject nowGuideObject;

	public MainMapBoxAnimation mainMapBoxAnimation;

	[HideInInspector]
	public MainMap mainMap;

	public ChangeGameObjectShowlayer changeShowLayer;

	public GuideMainCanvas guideMainCanvas;
	#endregion

	#region First Guide

	public GameObject AddGuideBackGround(Canvas canvas)
	{
		var guideBackground = GameObject.Instantiate(UIGuideBackGroundPrefab) as Image;
		guideBackground.gameObject.name = "GuideUIBackground";
		guideBackground.rectTransform.SetParent(canvas.transform);
		guideBackground.rectTransform.localScale = new Vector3(2,2,2);
		guideBackground.rectTransform.localPosition = Vector3.zero;

		
		// Anchors the image to the bottom edge with height 1920, then to the left edge with width
		// 1080, both with zero inset, on top of the 2x scale.
		guideBackground.rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom , 0 , 1920);
		guideBackground.rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left , 0 , 1080);

		return guideBackground.gameObject;
	}

	/// <summary>
	/// Character id to fetch, or -1 when none; set by CheckGuideStep.
	/// </summary>
	int guideNewCharacter = -1;

	GameObject firstGuideCameraAddChild;
	RectTransform guideUIAddChild;

	/// <summary>
	/// Set when a start was deferred because this object was inactive, and cleared when a start
	/// goes ahead.
	/// </summary>
	public bool callStatShowWhenOnShow = false;

	//firstGuide
	void SetFirstGuide()
	{

		// Step 0 hides the main canvas objects, checks the step 0 target and sends the map mover
		// to the fixed camera position.
		guideMainCanvas.HiddenForStoryGuide();
		CheckGuideStep(GuideDataManager.GuideType.MainGuide , 0);

		var mapMove = ChangeScene.GetMapMove();
		if(mapMove != null)
		{
			mapMove.MoveEnableByOther = true;
			mapMove.MoveTransPosByOther = firstGuideCameraPosition;
		}

	}

	void SetFirstCameraGuide()
	{
		guideMainCanvas.HiddenForStoryGuide();

		// The camera prefab is parented to the main map camera with a zeroed local transform, so
		// it stays with the camera view.
		GameObject guidePrefab = Resources.Load("Prefabs/Guide/Guide_camera_0_1") as GameObject;
		firstGuideCameraAddChild = GameObject.Instantiate(guidePrefab) as GameObject;
		
		firstGuideCameraAddChild.transform.SetParent(guideMainCanvas.mainMapCamera);
		firstGuideCameraAddChild.transform.localPosition = Vector3.zero;
		firstGuideCameraAddChild.transform.localEulerAngles = Vector3.zero;
		firstGuideCameraAddChild.transform.localScale = Vector3.one;
		
		// The step 1 animation goes under the map guide canvas parent rather than on a target.
		guideUIAddChild = GetGuideUIAnimation(GuideDataManager.GuideType.MainGuide , 1);
		if(guideUIAddChild != null)
		{
			guideUIAddChild.SetParent(guideMainCanvas.mapGuideCanvasParent);
			guideUIAddChild.localPosition = Vector3.zero;
			guideUIAddChild.localScale = Vector3.one;
		}
		
		CheckGuideStep(GuideDataManager.GuideType.MainGuide , 1);


		var mapMove = ChangeScene.GetMapMove();
		if(mapMove != null)
		{
			mapMove.MoveEnableByOther = true;
			mapMove.MoveTransPosByOther = firstGuideCameraPosition;
		}

	}

	/// <summary>
	/// Undoes the step 1 setup: it restores the hidden canvas objects, destroys the camera child
	/// and turns off the map mover's external move flag.
	/// </summary>
	void FinishFirstGuide()
	{
		guideMainCanvas.ShowHiddenObjectForStoryGuide();
		if(firstGuideCameraAddChild != null)
			Destroy(firstGuideCameraAddChild);


		var mapMove = ChangeScene.GetMapMove();
		if(mapMove != null)
		{
			mapMove.MoveEnableByOther = false;
		}
	}


	public void HiddenForStoryGuide()
	{
		guideMainCanvas.HiddenForStoryGuide();
	}

	public void ShowHiddenObjectForStoryGuide()
	{
		guideMainCanvas.ShowHiddenObjectForStoryGuide();
	}

	#endregion


	void AddUIButtonCickCallBack(GameObject uiObject)
	{
		var buttonComponent = uiObject.GetComponent<UnityEngine.UI.Button>();

		if(buttonComponent == null)
			return;
		buttonComponent.onClick.AddListener(UIGuideObjectOnClick);
	}

	#region work for complete guide


	public void CompleteGuideWithTypeAndStep(GuideDataManager.GuideType guideType_, int guideStep_)
	{
		// Completes only when the request matches the step on show, so calls for any other step do
		// nothing.
		if(nowGuideObject != null && nowGuideObject.guideType == guideType_ &&
		   nowGuideObject.guideStep == guideStep_)
		{
			UIGuideObjectOnClick();
		}
	}

	public void UIGuideObjectOnClick()
	{
		Debuger.Log("UIGuideObjectOnClick !");
		if(nowGuideObject != null)
		{
			Debuger.Log("nowGuideObject.type = " + nowGuideObject.type + 
			            "    GuideSelectObject.GuideSelectObjectType.UIObject = "+ GuideSelectObject.GuideSelectObjectType.UIObject);
			// UI targets get their saved canvas settings back and lose the click listener, so
			// later clicks on the same button don't complete again; world targets return to layer
			// 0.
			if(nowGuideObject.type == GuideSelectObject.GuideSelectObjectType.UIObject)
			{
				changeShowLayer.ResetUIObjectLayer(nowGuideObject.selectObject,
				                                   nowGuideObject.guideUIHasCanvas,
				                                   nowGuideObject.guideUICanvasOverrideSorting,
				                                   nowGuideObject.guideUICanvasSortingOrder,
				                                   nowGuideObject.guideUIHasGraphRaycaster);
				if(nowGuideObject.selectObject.GetComponent<Button>() != null)
					nowGuideObject.selectObject.GetComponent<Button>().onClick.RemoveListener(UIGuideObjectOnClick);
			}
			else
			{
				ChangeGameObjectShowlayer.Set3DObjectLayer(nowGuideObject.selectObject , 0);
			}
			CompleteNowShowGuide();
		}
	}

	void CompleteNowShowGuide()
	{

		// The background and animation are destroyed before the step advances, because the next
		// guide's start writes these same fields.
		if(guideUIBackground != null)
		{
			Destroy(guideUIBackground);
			guideUIBackground = null;
		}

		if(guideUIAddChild != null)
		{
			Destroy(guideUIAddChild.gameObject);
			guideUIAddChild = null;
		}


		// Finishing main step 1 undoes the first camera guide.
		if(nowGuideObject.guideType == GuideDataManager.GuideType.MainGuide && nowGuideObject.guideStep
		   == 1)
        {
          FinishFirstGuide();
        }

        // CompleteGuideStep returns the step to run next. Reaching main step 1 takes the camera
        // setup, and anything else goes through the common check.
        int nowGuideStep = GuideDataManager.instance.CompleteGuideStep(nowGuideObject.guideType, nowGuideObject.guideStep);

        // Kept because CheckGuideStep may replace or clear nowGuideObject, while the completed
        // entry must still be removed by its own key.
        GuideSelectObject removeGuideObject = nowGuideObject;
		if(removeGuideObject.guideType == GuideDataManager.GuideType.MainGuide && nowGuideStep == 
		   1)
		{
			SetFirstCameraGuide();
		}
		else
		{
	        CheckGuideStep(nowGuideObject.guideType, nowGuideStep);
		}

        guideObject.Remove(removeGuideObject.guideKey);

        removeGuideObject = null;

	}

	#endregion


	private void AddGuideObject(GuideSelectObject.GuideSelectObjectType type_, GameObject selectObject_, 
	                               GuideDataManager.GuideType guideType_, int guideStep_)
	{
		// Uses the same key format as GuideSelectObject.guideKey.
		string key = "" + guideType_ +"" + guideStep_;
		GuideSelectObject nowSelectObject = null;
		// An existing key means the step was already checked or registered, so the entry is
		// updated and shown at once; a new entry waits until CheckGuideStep reaches its step.
		if(guideObject.TryGetValue(key , out nowSelectObject) == true)
		{
			nowSelectObject.type = type_;
			nowSelectObject.selectObject = selectObject_;
			nowSelectObject.guideType = guideType_;
			nowSelectObject.guideStep = guideStep_;

            StartGuideInShow(nowSelectObject);
		}
		else
		{
			nowSelectObject = new GuideSelectObject(type_, selectObject_,guideType_, guideStep_);

            guideObject.Add(nowSelectObject.guideKey, nowSelectObject);

            //do not StartGuideInShow now
		}
	}


	private void RemoveGuideObjectFromCache(GuideDataManager.GuideType guideType_, int guideStep_)
	{
		string key = "" + guideType_ +"" + guideStep_;
		guideObject.Remove(key);
	}


    public static void CheckGuideStepStatic(GuideDataManager.GuideType type, int step)
    {
        if (instance != null)
        {
            instance.CheckGuideStep(type, step);
        }
    }

	public void CheckGuideStep(GuideDataManager.GuideType type, int step)
	{
        // A step that grants a character fetches it and shows no target.
        int newCharacter = GuideDataManager.instance.GetGuideNewCharacter(type, step);
        if (newCharacter != -1)
        {
            guideNewCharacter = newCharacter;
			GetNewGuideCharacter();
            return;
        }


		string key = "" + type +"" + step;
		GuideSelectObject nowSelectObject = null;
		if(guideObject.TryGetValue(key , out nowSelectObject) == true)
		{
			// An entry that has no object yet is left waiting.
			if(nowSelectObject.selectObject != null)
			{
				StartGuideInShow(nowSelectObject);
			}
		}
		else
		{
			// A placeholder of type Max matches neither start branch and only marks the step as
			// awaited; nowGuideObject is cleared because nothing is on show.
			nowSelectObject = new GuideSelectObject(GuideSelectObject.GuideSelectObjectType.Max,
			                                        null, type, step);

            guideObject.Add(nowSelectObject.guideKey, nowSelectObject);
            
            nowGuideObject = null;
		}
	}

	#region function who start guide ; the same function show.

	public void StartGuideInShow(GuideSelectObject selectObject)
	{
		this.nowGuideObject = selectObject;

		// nowGuideObject is set even when deferred. While this object is inactive, steps from
		// ClickCharacterID0 through ClickCharacterBackMap still start, and the others wait for
		// OnEnable.
		if(base.gameObject.activeSelf == false && (nowGuideObject.guideStep <
		   (int)GuideDataManager.MainGuideStep.ClickCharacterID0 ||
		   nowGuideObject.guideStep > (int)GuideDataManager.MainGuideStep.ClickCharacterBackMap))
        {
        	callStatShowWhenOnShow = true;
        	return;
        }
		callStatShowWhenOnShow = false;

		// Placeholders of type Max fall through without starting.
		if(selectObject.type == GuideSelectObject.GuideSelectObjectType.UIObject)
		{
			StartUIGuide(selectObject);
		}
		else if(selectObject.type == GuideSelectObject.GuideSelectObjectType.WorldObject)
		{
			StartWorldGuide(selectObject);
		}
	}

	public void StartUIGuide(GuideSelectObject selectObject)
	{

		var canvas = ChangeGameObjectShowlayer.GetObjectParentWithCanvas(selectObject.selectObject);
		// Without an ancestor canvas the guide isn't shown, although nowGuideObject already points
		// at it.
		if(canvas == null)
		{
			Debuger.LogError ("UIGuide canvas = null !!");
			return;
		}
		guideUIBackground = AddGuideBackGround(canvas);

		// Sorting is raised by UIGuideOrder (3) relative to the found canvas's own order.
		ChangeGameObjectShowlayer.SetUIObjectLayer(selectObject.selectObject, UIGuideOrder, selectObject, canvas.sortingOrder);
		AddUIButtonCickCallBack(selectObject.selectObject);
       
		
        guideUIAddChild = GetGuideUIAnimation(selectObject.guideType, selectObject.guideStep);
		if(guideUIAddChild != null)
		{
			guideUIAddChild.SetParent(selectObject.selectObject.transform);
            guideUIAddChild.localPosition = Vector3.zero;
            guideUIAddChild.localEulerAngles = Vector3.zero;
            guideUIAddChild.localScale = Vector3.one;
		}

		// The function-character step also shows the map box buttons.
		if(selectObject.guideType == GuideDataManager.GuideType.MainGuide && selectObject.guideStep == 
		   (int)GuideDataManager.MainGuideStep.ClickFunctionCharacter)
        {
        	mainMapBoxAnimation.ShowButtons();
        }
	}



    /// <summary>
    /// Gives the same highlight as StartUIGuide but adds no click hook. The animation isn't kept in
    /// guideUIAddChild, so CompleteNowShowGuide doesn't destroy it. Returns the canvas transform,
    /// or null when there is no canvas.
    /// </summary>
    public Transform StartGuildItemLevel8(GuideSelectObject selectObject)
    {
        var canvas = ChangeGameObjectShowlayer.GetObjectParentWithCanvas(selectObject.selectObject);
        if (canvas == null)
        {
            Debuger.LogError("UIGuide canvas = null !!");
            return null;
        }
        guideUIBackground = AddGuideBackGround(canvas);

        ChangeGameObjectShowlayer.SetUIObjectLayer(selectObject.selectObject, UIGuideOrder, selectObject, canvas.sortingOrder);

        var guideAnimation = GetGuideUIAnimation(selectObject.guideType, selectObject.guideStep);
        if (guideAnimation != null)
        {
            guideAnimation.SetParent(selectObject.selectObject.transform);
            guideAnimation.localPosition = Vector3.zero;
            guideAnimation.localEulerAngles = Vector3.zero;
            guideAnimation.localScale = Vector3.one;
        }

        return canvas.transform;
	}


	public void StartWorldGuide(GuideSelectObject selectObject)
	{
		//selectObject force as 3dObject ; and it 's active(self ,parent) not set .
		
		ChangeGameObjectShowlayer.Set3DObjectLayer(selectObject.selectObject, WorldGuideOrder);
	}


	#endregion



    #region func for guide new character
	public void GetNewGuideCharacter()
	{
		// The loading indicator stays up until one of the result handlers ends it.
		NetLoading.GetInstance().ShowLoading();
		LinesGameHttpByPhp.GetInstance().GetGuideRoleByPHP(GetNewGuideCharacterResult, guideNewCharacter);
	}

	public void GetNewGuideCharacterResult(bool isSucess)
	{
		// On a failed request, the character is granted locally instead.
		if (isSucess == false)
        {
            GetCharacterWithGuideNoNet();
			return;
		}
		// The status is reset to -1 before syncing, and the sync callback shows the character when
		// the sync fails or the status is 1.
		GuideViewManager.guideSynchronousstatus = -1;
		PlayerInfo.instance.Synchronous(GetNewGuideCharacterSynchronousResult, false);
	}

	public static int guideSynchronousstatus = -1;
	public void GetNewGuideCharacterSynchronousResult(bool isSucess)
	{
		NetLoading.GetInstance().EndLoading();
        if (isSucess == false || GuideViewManager.guideSynchronousstatus == 1)
        {
            PlayerInfo.instance.characterList.ShowNewCharacter(guideNewCharacter, null);
            PlayerInfo.instance.characterList.RemoveCacheCharacter(guideNewCharacter);
        }
	}

	
    public void GetCharacterWithGuideNoNet()
    {
        NetLoading.GetInstance().EndLoading();

        // The offline path adds the character to the local list before showing it.
        PlayerInfo.instance.characterList.newOne(guideNewCharacter);
        PlayerInfo.instance.characterList.ShowNewCharacter(guideNewCharacter, null);
        PlayerInfo.instance.characterList.RemoveCacheCharacter(guideNewCharacter);
    }
	#endregion



	#region map unLock func ; just to hidden UI and show to unLock later
	
	/*
	在马上播放解锁动画的时候发现有两个引导可以进行，此时隐藏它
	*/
	public void HiddenGuideUIForMapUnlock()
	{
		// Only hides these objects and keeps their references, so ShowGuideUIForMapUnlock can
		// bring them back.
		if(guideUIBackground != null)
			guideUIBackground.SetActive(false);
		if(guideUIAddChild != null)
			guideUIAddChild.gameObject.SetActive(false);
	}
	public void ShowGuideUIForMapUnlock()
	{
		if(guideUIBackground != null)
			guideUIBackground.SetActive(true);
		if(guideUIAddChild != null)
			guideUIAddChild.gameObject.SetActive(true);
	}


	#endregion
}
