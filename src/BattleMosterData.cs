/*
 * Holds one monster's battle state and links its level data to the scene objects that show it. The
 * skillType string from the level data is read two ways: exact names pick a shield colour in
 * GetDefenseType, and substrings pick a skill kind in CreateSkillType. The HP, text and shield
 * helpers find their components under showHPTrans. The animation and skill-target helpers work
 * from mosterTrans, so both transforms must be set before those calls.
 */
using System;
using System.Linq;
using WelroTro.Data.Level;
using WelroTro.Data.Customs;
using UnityEngine;
using UnityEngine.UI;

public class BattleMosterData
{
    /// <summary>
    /// 怪物存活状态
    /// </summary>
    /// 
    public enum MOSTER_TYPE
    {
        SURVIVAL,
        DIE,
    }

    /// <summary>
    /// 怪物持有的技能状态
    /// </summary>
    /// 
    public enum MOSTERSKILL_TYPE
    {
        TOOTH,
        MUCUS,
        PAKAN,
        NONE,
    }

    /// <summary>
    /// 怪物基本数据
    /// </summary>
    /// 
    public MosterData mosterData;                   //关卡中怪物固定数据（回合，怪物名字等等）

    /// <summary>
    /// 怪物动态位置数据
    /// </summary>
    /// 
    public MosterShowData mosterShowData;           //关卡内怪物的数据（位置）

    public Transform mosterTrans;                   //关卡内怪物动态数据

    public Transform showHPTrans;                   //关卡内怪物头顶上方动态数据（怪物HP）


    /// <summary>
    /// 怪物ＨＰ
    /// </summary>
    public int mosterHP;                            //战斗中的怪物HP
    public int readyHP;                             //怪物准备被减少的HP值

    /// <summary>
    /// 怪物高度
    /// </summary>
    public float mosterHeight;

    /// <summary>
    /// 怪物是否存活
    /// </summary>
    public MOSTER_TYPE mosterSurv;

    /// <summary>
    /// 怪物技能状态
    /// </summary>
    public MOSTERSKILL_TYPE skillType;

    /// <summary>
    /// 怪物技能移动次数
    /// </summary>
    public int skillMove;


    /// <summary>
    /// 获取防御类型
    /// </summary>
    /// <returns></returns>
    public BlockData.BlockCategory GetDefenseType()
    {
        // Only these five exact, case-sensitive strings give a shield colour. Any other value,
        // including the skill names CreateSkillType looks for, yields BlockNone.
        string defType = mosterData.skillType;

        if (defType.Equals("Def_Purple")) { 
            return BlockData.BlockCategory.BlockPurple;
        }

        if (defType.Equals("Def_Red"))
        {
            return BlockData.BlockCategory.BlockRed;
        }

        if (defType.Equals("Def_Blue"))
        {
            return BlockData.BlockCategory.BlockBlue;
        }

        if (defType.Equals("Def_Green"))
        {
            return BlockData.BlockCategory.BlockGreen;
        }

        if (defType.Equals("Def_Yellow"))
        {
            return BlockData.BlockCategory.BlockYellow;
        }

        return BlockData.BlockCategory.BlockNone;
    }

    /// <summary>
    /// 重置怪物移动次数
    /// </summary>
    public void ReloadSkillMove() {

        // A zero interval means no countdown and is marked as -1; otherwise the count restarts at
        // the interval, e.g. interval 3 gives skillMove 3.
        if (mosterData.interval != 0)
        {
            skillMove = mosterData.interval;
        }
        else {
            skillMove = -1;
        }
    }

    public void CreateSkillType() { 
        // These are substring tests checked in this order, so a value containing both "Tooth" and
        // "Mucus" becomes TOOTH, and a value with none of the three becomes NONE.
        if (mosterData.skillType.Contains("Tooth"))
        {
            skillType = MOSTERSKILL_TYPE.TOOTH;
        }
        else if (mosterData.skillType.Contains("Mucus"))
        {
            skillType = MOSTERSKILL_TYPE.MUCUS;
        }
        else if (mosterData.skillType.Contains("Pakman"))
        {
            skillType = MOSTERSKILL_TYPE.PAKAN;
        }
        else {
            skillType = MOSTERSKILL_TYPE.NONE;
        }
    }

    public BlockData GetSkillNewBlockData() {
        // A skill ID of -1 means no new block and returns null; otherwise the ID is looked up as
        // an element and turned into block data with an empty extra string.
        if (mosterData.GetSkillID() != -1)
        {
            ElementData eleData = ElementDataList.GetInstance().GetElementForID(mosterData.GetSkillID());
            return ElementDataList.GetInstance().GetBlockForElement(eleData, string.Empty);
        }

        return null;
    }

    public BlockAttachmentData GetSkillNewAttachmentData() {
        // Follows the same -1 rule as GetSkillNewBlockData, but the ID is looked up in the
        // attachment list instead of the element list.
        if (mosterData.GetSkillID() != -1)
        {
            AttachmentData attachmentData = AttachmentDataList.GetInstance().GetAttachForID(mosterData.GetSkillID());
            return AttachmentDataList.GetInstance().GetBlockAttachForAttach(attachmentData);
        }

        return null;
    }

    public MosterHpShow GetMosterHPShow(){
        return showHPTrans.GetComponent<MosterHpShow>();
    }

    public MosterTextHp GetMosterTextHp()
    {
        // FindChild looks up by name, so the HP object needs a direct child called TextHP;
        // GetMosterShield likewise needs one called MosterShield.
        return showHPTrans.FindChild("TextHP").GetComponent<MosterTextHp>();
    }

    public void ReloadMosterText()
    {
        MosterTextHp moTextHp = GetMosterTextHp();

        // Hides the damage text and zeroes lastAttackValue, so the next hit's amount starts from
        // zero.
        if (moTextHp.gameObject.activeSelf)
        {
            moTextHp.gameObject.SetActive(false);
        }

        moTextHp.lastAttackValue = 0;
    }

    public void ReloadMosterHP(){
        MosterHpShow moHpShow = GetMosterHPShow();
        // Both bars get the fraction of max HP left, e.g. 300 of 1200 gives 0.25, so the ready bar
        // is drawn level with the real one.
        moHpShow.ShowHP((float)mosterHP/(float)mosterData.HP);
        moHpShow.ShowreadyHP((float)mosterHP / (float)mosterData.HP, 0);
    }

    public MosterShield GetMosterShield()
    {
        return showHPTrans.FindChild("MosterShield").GetComponent<MosterShield>();
    }

    public void ReloadMosterShield()
    {
        BlockData.BlockCategory category = GetDefenseType();
        // This only switches the shield on; with no defence colour the shield child is left as it
        // is.
        if (category != BlockData.BlockCategory.BlockNone)
        {
            showHPTrans.FindChild("MosterShield").gameObject.SetActive(true);
            MosterShield moShield = GetMosterShield();
            // The shield frame uses the "Shields" sprite, and the colour only picks the inner type
            // sprite.
            BlockColorType blockColorType = BlockColorType.blockCategoryToBlockColorType(category);
            moShield.InitShowShield("Shields", blockColorType);
        }
    }

    public MonsterShow GetMosterShow()
    {
        // The component is fetched as the Spine-driven subclass and returned through the
        // MonsterShow base, so callers get its overrides.
        return mosterTrans.GetComponent<MonsterAnimationNew>();
    }

    /// <summary>
    /// 以怪物为坐标起点，获得技能施放的目标位置点
    /// </summary>
    /// <returns></returns>
    public Vector3 GetMosterSkillVec3()
    {
        // mosterShowData.x and y are an offset from the monster's world position, not absolute
        // coordinates; e.g. a monster at (2, 3) with x=-1, y=0.5 targets (1, 3.5, z).
        return mosterTrans.position + new Vector3(mosterShowData.x, mosterShowData.y, 0);
    }

    public void ClearMonsterSkill()
    {
        if (mosterData != null)
        {
            // Only the string is cleared; the skillType enum and skillMove keep their values until
            // CreateSkillType or ReloadSkillMove runs again.
            mosterData.skillType = string.Empty;
        }
    }
}
