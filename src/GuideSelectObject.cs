/*
 * Records which world or UI object a guide step points at, plus canvas settings that are read back
 * to restore a UI object when its guide ends.
 */
using UnityEngine;

public class GuideSelectObject 
{
	public enum GuideSelectObjectType
	{
		WorldObject = 0,
        UIObject ,
        Max,
	}

    public GuideSelectObjectType type;
    public GameObject selectObject;
    public GuideDataManager.GuideType guideType;
    public int guideStep;

    public string guideKey;

    //set GuideUIObject's canvas
    public bool guideUIHasGraphRaycaster;

    public bool guideUIHasCanvas;
    public bool guideUICanvasOverrideSorting;
    public int guideUICanvasSortingOrder;
	
	public GuideSelectObject(GuideSelectObjectType type_, GameObject selectObject_,
		GuideDataManager.GuideType guideType_, int guideStep_)
	{
		type = type_;
		selectObject = selectObject_;
		guideType = guideType_;
		guideStep = guideStep_;

		// The key is the guide type name followed by the step, so MainGuide and 3 give
		// "MainGuide3"; it is set only here and isn't recomputed when the fields change.
		guideKey = "" + guideType +"" + guideStep;
	}
}
