using UnityEngine;

/// <summary>
/// A map page's part in the tutorial: once the page is up, the map canvas registers its guide
/// targets and the page's first level is the target of the first-click step.
/// </summary>
public class MainMap : MonoBehaviour
{
    void Start()
    {
        GuideViewManager.instance.mainMap = this;
        GuideViewManager.instance.SetMainCanvasGuideObject();
        Transform level1 = GetComponent<MainMapCell>().GetLevelTransfrom(1);
        if (level1 != null)
        {
            GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.WorldObject, level1.gameObject,
                GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.ClickMapLevel1);
        }
    }
}
