using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup that announces a function unlocked by the tutorial; its sure button runs clickSureCallBack.
/// </summary>
public class NewFunctionPanel : MonoBehaviour
{
    public delegate void GuidePanelClickSure();

    public GuidePanelClickSure clickSureCallBack;

    public Button sureButton;

    // The sure button is the target of the unlock step the panel announces: the guide lifts it, and
    // its tap completes the step and moves the guide on to the next step's target.
    void Start()
    {
        int step = GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);
        GuideViewManager.CheckGuideStepStatic(GuideDataManager.GuideType.MainGuide, step);
        GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject, sureButton.gameObject, GuideDataManager.GuideType.MainGuide, step);
    }

    public void ClickSure()
    {
        if (clickSureCallBack != null)
        {
            clickSureCallBack();
        }
        Destroy(gameObject);
    }
}
