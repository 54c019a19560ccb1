/*
 * Shows a monster's HP as two horizontal bars, the real HP and a ready bar, each sized as a
 * fraction of a stored full width. Awake reads the full width from the ready bar, and InitHPWidth
 * resizes the frame and both bars from the monster's max HP. The Show methods call Awake again if
 * the width is still zero. Miss plays a coloured shield animation that hides itself and _missobj
 * when it completes.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine;
/// <summary>
/// 怪物血量动画
/// </summary>
public class MosterHpShow : MonoBehaviour
{
    public Image readyHP;
    public GameObject HPPart;
    public SkeletonAnimation missanimation;
    public Image HP;
    [HideInInspector]
    public GameObject _missobj;
    public float readyWidth = 0;
    public float HPWidth = 0;
    public Image BOSSTittle;

    void Awake()
    {
        RectTransform rt = readyHP.transform.GetComponent<RectTransform>();
        readyWidth = rt.sizeDelta.x;
        HPWidth = readyWidth;
        // Under view version B the HP part is hidden, but the widths are still read.
        if (ViewVersonManager.instance.viewVersonType == ViewVersonManager.ViewVersonType.ViewVersonB)
        {
            HPPart.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InitHPWidth(int mosterHP) {
        // Integer division by 300 adds 1 to the frame width per full 300 HP above 1000: 4000 HP
        // gives 100, 1200 gives 90, 700 gives 89.
        int frameWidth = 90 + (mosterHP - 1000) / 300; 

        RectTransform rtParent = readyHP.transform.parent.GetComponent<RectTransform>();
        rtParent.sizeDelta = new Vector2(frameWidth, rtParent.sizeDelta.y);

        RectTransform rt = readyHP.transform.GetComponent<RectTransform>();
        // Each bar and its inner child are 12.5 narrower than the frame, e.g. 87.5 in a frame of
        // 100.
        rt.sizeDelta = new Vector2(frameWidth - 12.5f, rt.sizeDelta.y);
        readyWidth = rt.sizeDelta.x;
        rt = readyHP.transform.FindChild("ReadyHP").GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(frameWidth - 12.5f, rt.sizeDelta.y);

        rt = HP.transform.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(frameWidth - 12.5f, rt.sizeDelta.y);
        HPWidth = rt.sizeDelta.x;
        rt = HP.transform.FindChild("HP").GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(frameWidth - 12.5f, rt.sizeDelta.y);
    }

    public void ShowreadyHP(float num, int attack)
    {
        if (readyWidth == 0)
        {
            // A zero width means Awake has not filled it yet, so it is read now before sizing.
            Awake();
        }

        RectTransform rt = readyHP.transform.GetComponent<RectTransform>();
        // num is the fraction of full width, e.g. 0.25 on an 87.5 bar gives 21.875.
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, readyWidth * num);
    }

    public void ShowHP(float num)
    {
        if (HPWidth == 0)
        {
            Awake();
        }

        RectTransform rt = HP.transform.GetComponent<RectTransform>();
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, HPWidth * num);
    }

    public void Miss(BlockData.BlockCategory category)
    {
        missanimation.gameObject.SetActive(true);
        missanimation.enabled = true;
        // A category with no case here, such as BlockNone, keeps the previous animation name.
        if (category == BlockData.BlockCategory.BlockPurple)
        {
            missanimation.AnimationName = "shield_zi";
        }

        if (category == BlockData.BlockCategory.BlockRed)
        {
            missanimation.AnimationName = "shield_hong";
        }

        if (category == BlockData.BlockCategory.BlockGreen)
        {
            missanimation.AnimationName = "shield_lv";
        }

        if (category == BlockData.BlockCategory.BlockBlue)
        {
            missanimation.AnimationName = "shield_lan";
        }

        if (category == BlockData.BlockCategory.BlockYellow)
        {
            missanimation.AnimationName = "shield_huang";
        }
        missanimation.loop = true;
        // Removed first, so repeated misses keep a single handler.
        missanimation.state.Complete -= CompleteDelegate;
        missanimation.state.Complete += CompleteDelegate;
    }

    public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        missanimation.gameObject.SetActive(false);
        _missobj.SetActive(false);
        missanimation.AnimationName = "Animations";
    }
}
