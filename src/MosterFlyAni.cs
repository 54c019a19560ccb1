/*
 * Flies a thrown block or attachment from a monster to a target block and applies it on landing.
 * StartFly marks the battle as having a monster throw in progress, and Update moves the sprite
 * until it reaches targetPos. MoveOver then changes the block and counts the throw off
 * battleMoster.mosterSkillNum. It ends the monster's skill once skillOver is set and no throws
 * remain, then destroys itself. battleMoster, battleMosterData, block and the matching data field
 * must be set before it lands.
 */
using UnityEngine;
using Spine;
using WelroTro;

public class MosterFlyAni : MoveAni
{
    public enum MOSTER_FLY_TYPE {
            BLOCK,
            ATTACHMENT
        }
    public SkeletonAnimation skeletion;
    public SkeletonAnimation skelenation;
    public MOSTER_FLY_TYPE flyType;
    public SpriteRenderer showTrans;
    public Transform blockAttachmentPrefabs;
    public BlockAttachmentData blockAttachmentData;
    public BlockData blockData;
    public BattleMoster battleMoster;
    public Block block;
    public BattleMosterData battleMosterData;
    private bool isfly = true;

    // Use this for initialization
    void Start()
    {
        InitMove();
    }

    // Update is called once per frame
    void Update()
    {
        if(isfly)
        {
            Move();
        }
    }

    public void InitFlySpr(string name) {
        // Three block names are swapped for their selected sprite variants, the third with a
        // capital S; any other name loads as given.
        if (name == "粘液_1") { 
            name = "粘液_1_sel";
        }
        if (name == "粘液_2")
        {
            name = "粘液_2_sel";
        }
        if (name == "粘液_3")
        {
            name = "粘液_3_Sel";
        }
        showTrans.sprite = WelrotroSprite.LoadSprite(name, "Blocks");
    }

    public void StartFly() {
        isfly = true;
        BlockManager.GetBlockManager().battleLogic.isMonsterThrowing = true;
    }

    public void Move()
    {
        float deltaTime = Time.deltaTime;
        Vector3 nowPos = transform.localPosition;
        float gapX = nowPos.x - targetPos.x;
        float gapY = nowPos.y - targetPos.y;

        // Lands when one more step would pass the target on either axis, snapping to targetPos
        // instead of overshooting.
        if (Mathf.Abs(deltaTime * moveX) > Mathf.Abs(gapX) ||
            Mathf.Abs(deltaTime * moveY) > Mathf.Abs(gapY))
        {
            transform.localPosition = targetPos;
            MoveOver();
        }
        else
        {
            transform.localPosition = new Vector3(nowPos.x + deltaTime * moveX, nowPos.y + deltaTime * moveY, nowPos.z);
        }
    }

    public void MoveOver() {
        isfly = false;
        if (flyType == MOSTER_FLY_TYPE.ATTACHMENT)
        {
            Transform attachment = Instantiate(blockAttachmentPrefabs) as Transform;
            BlockAttachment blockAttachment = attachment.GetComponent<BlockAttachment>();
            blockAttachment.SetAttachmentData(blockAttachmentData, true);
            block.AddAttachment(blockAttachment);
        }
        else if(flyType == MOSTER_FLY_TYPE.BLOCK) 
        {
            // The block takes the new data first; CheckData, ShowRootImage and ChangeShow then
            // refresh it in that order.
            block.blockData = blockData;
            blockData.CheckData(block, block.blockManager);
            block.ShowRootImage();
            block.ChangeShow();
        }
        battleMosterData.ReloadMosterText();
        // Each landing removes one throw. With several in flight, only the landing that brings the
        // count to 0 after skillOver is set ends the skill.
        battleMoster.mosterSkillNum--;
        if (battleMoster.skillOver && battleMoster.mosterSkillNum == 0)
        {
            battleMoster.MonsterSkillOver();
            battleMoster.skillOver = false;
        }
        // Cleared only when the last throw in flight has landed.
        BlockManager.GetBlockManager().battleLogic.isMonsterThrowing = battleMoster.mosterSkillNum > 0;
        Destroy(transform.gameObject);
    }
}
