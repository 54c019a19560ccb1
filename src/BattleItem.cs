/*
 * A draggable prop icon that follows the pointer, tracks the board cell under it and applies the
 * prop when the pointer is released. InitItemData must run right after the object is made, as
 * UseingItemNeedChooseBlock does, to set the skill type, sprite, parent and first position. Update
 * then moves the icon every frame while a touch or the left mouse button is held. On the first
 * frame with neither it stops updating and calls OffTouchToUseItem once. Bomb props redraw a bomb
 * tip whenever the hovered cell changes. Pet-skill props only follow the pointer and hand their
 * last drag position to the battle pet.
 */
using UnityEngine;
using WelroTro;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Customs;

public class BattleItem : MonoBehaviour
{
	/// <summary>
	/// InitItemData picks the type from Item_Skill_ID: the cut and full-pet-skill IDs get their own
	/// types, and any other ID becomes ItemSkillBomb.
	/// </summary>
	public enum ItemSkillType
	{
		ItemSkillBomb,
		ItemSkillCut,
		ItemSkillPetSkill
	}

	[HideInInspector]
	public ItemSkillType skillType;
	[HideInInspector]
	public BlockSpecial bombSpecialData;
	[HideInInspector]
	public WelroTro.Data.PlayerData.PropData itemData;
	[HideInInspector]
	public BattleItemLogic battleItemLogic;
	[HideInInspector]
	public Block lastChooseBlock;
	/// <summary>
	/// pos_x and pos_y stay -1 until MoveItem reads a cell, and OffTouchToUseItem looks up its
	/// target block by them.
	/// </summary>
	[HideInInspector]
	public int pos_x = -1;
	[HideInInspector]
	public int pos_y = -1;
	public SpriteRenderer itemShow;
    [HideInInspector]
	public Vector2 lastTouchPos = new Vector2(-1, -1);

	/// <summary>
	/// Cleared on release so Update stops and OffTouchToUseItem runs a single time.
	/// </summary>
	private bool checkUpData = true;
    /// <summary>
    /// Written by both move methods; the pet-skill release sends it to SkillPropVec.
    /// </summary>
    private Vector2 lastDragPos = new Vector2(0, 0);

	public void InitItemData (BattleItemLogic itemLogic, WelroTro.Data.PlayerData.PropData data)
	{
		battleItemLogic = itemLogic;
		itemData = data;
		bombSpecialData = BlockSpecial.Copy(data.Item_Skill_SpecialData);
		if (itemData.Item_Skill_ID == LinesDefine.ITEM_SKILL_CUT) {
			skillType = ItemSkillType.ItemSkillCut;
			battleItemLogic.UsingBombItem = false;
		}else if(itemData.Item_Skill_ID == LinesDefine.ITEM_SKILL_FULL_PET_SKILL)
		{
			skillType = ItemSkillType.ItemSkillPetSkill;
			battleItemLogic.UsingBombItem = false;
		}else {
			skillType = ItemSkillType.ItemSkillBomb;
			battleItemLogic.UsingBombItem = true;
		}
		itemShow.sprite = WelrotroSprite.LoadSprite ("Props_Icon_" + itemData.Item_ID, "PublicTexture");
		transform.parent = itemLogic.itemParent;
		transform.localScale = Vector3.one;
        // Places the icon under the pointer at once and picks the first hovered cell, for every
        // skill type.
        MoveItem(battleItemLogic.blockManager.blockEvent.GetTouchPos());
	}

   

    void Start()
    {
		
	}

	void Update ()
	{
		if(!checkUpData)return;
		// Any touch or a held left mouse button counts as dragging.
		if(Input.touchCount>0||Input.GetMouseButton(0)) {	
			if(skillType == ItemSkillType.ItemSkillPetSkill)
			{
				MovePetSkillItem(battleItemLogic.blockManager.blockEvent.GetTouchPos());
			}else
			MoveItem (battleItemLogic.blockManager.blockEvent.GetTouchPos());
		}else
		{
			checkUpData = false;
			OffTouchToUseItem ();
		}
	}

	public void MovePetSkillItem (Vector3 touchPos)
	{
		transform.localPosition = touchPos;
        lastDragPos.x = touchPos.x;
        lastDragPos.y = touchPos.y;
	}
	
	public void MoveItem (Vector3 touchPos)
	{
		transform.localPosition = touchPos;
        lastDragPos.x = touchPos.x;
        lastDragPos.y = touchPos.y;
		// Only a change of cell goes on to pick a new block; moves within one cell just reposition
		// the icon.
		Vector2 touchCell = battleItemLogic.blockManager.blockEvent.CheckTouchBlock ((Vector2)touchPos);
		if (TouchPosEqual (lastTouchPos, touchCell))
			return;
		lastTouchPos = touchCell;
		pos_x = (int)touchCell.x;
		pos_y = (int)touchCell.y;
		Block newBlock = battleItemLogic.blockManager.GetBlockOfPos (pos_x, pos_y);
		ChangeChoosBlock (newBlock);
	}

	public bool TouchPosEqual (Vector2 pos1, Vector2 pos2)
	{
		// Components are truncated before comparing, so (2.7, 3.1) and (2.2, 3.9) both become (2,
		// 3) and count as the same cell.
		return (int)pos1.x == (int)pos2.x && (int)pos1.y == (int)pos2.y;
	}

	public void ChangeChoosBlock (Block block)
	{
		// Clearing must come first, because CleatLastBlockState checks the old lastChooseBlock
		// before it is replaced.
		CleatLastBlockState ();
		lastChooseBlock = block;
		if (lastChooseBlock == null)
			return;
		// A non-color block is still kept as lastChooseBlock but gets no tip.
		if (!block.blockData.ColorBlock ())
			return;
		if (skillType == ItemSkillType.ItemSkillCut) {
		} else if (skillType == ItemSkillType.ItemSkillBomb) {
			WelrotroLog.Debug ("CreateBombTipOnBlock item!!!");
			// The accumulated attack sum is reset before the tip is drawn for the new block.
			battleItemLogic.blockManager.ATK_SUM = 0;
			battleItemLogic.blockManager.specialBlockManager.specialBombGrid.CreateBombTipOnBlock (lastChooseBlock, bombSpecialData, false);
		}
	}

	public void CleatLastBlockState ()
	{
		if (lastChooseBlock == null)
			return;
		if (skillType == ItemSkillType.ItemSkillBomb) {
			battleItemLogic.blockManager.specialBlockManager.ClearSpecials ();
		}
	}

	public void OffTouchToUseItem ()
	{
		if(skillType == ItemSkillType.ItemSkillPetSkill)
		{
            // lastDragPos holds the last drag position. On failure the prop is kept in LastPropData so
            // the PropUseFail callback can give it back.
            if (battleItemLogic.blockManager.battleLogic.battlePet.SkillPropVec(lastDragPos, new PublicPopUpBoxOneBtn.Sure(battleItemLogic.PropUseFail)))
            {
                battleItemLogic.OffTouchUseItem(itemData, true);
                battleItemLogic.UsingItemLogciOver();
            }
            else
            {
                battleItemLogic.LastPropData = itemData;
            }
			// The pet-skill icon is destroyed whether the skill worked or not.
			Destroy(gameObject);
			return;
		}
		Block block = battleItemLogic.blockManager.GetBlockOfPos (pos_x, pos_y);
		// Releasing over no block or a non-color block reports the prop as unused and gives input
		// back.
		if (block == null || !block.blockData.ColorBlock()) {
			battleItemLogic.UsingItemLogciOver ();
			battleItemLogic.OffTouchUseItem (itemData, false);
			Destroy (gameObject);
		} else {
			if (skillType == ItemSkillType.ItemSkillBomb) {
				ActiveBombItem (block);
				battleItemLogic.OffTouchUseItem (itemData, true);
			} else if (skillType == ItemSkillType.ItemSkillCut) {
				ActiveCutItem (block);
				battleItemLogic.OffTouchUseItem (itemData, true);
			}
		}
	}

	public void ActiveBombItem (Block block)
	{
	}

	public void ActiveCutItem (Block block)
	{
		// The block leaves the map before its own destroy effect, then the column drops to fill
		// the gap.
		battleItemLogic.blockManager.RemoveBlockFormMap (pos_x, pos_y);
        block.DestoryWithMuncher();
        battleItemLogic.blockManager.DropBlocks();
		Destroy (gameObject);
	}
}
