/*
 * A scene-wide instance, stored in Awake and returned by GetInstance, that carries out battle
 * props. Some props act at once: shuffle, refresh, random pet skill, rainbow, pepper and extra
 * moves. Others target a block, either through a draggable BattleItem made by
 * UseingItemNeedChooseBlock or through a Spine animation whose Event or Complete callback does the
 * real work. The static CanUseItem, the UsingItem flag and blockManager.PlayerEventEnable together
 * gate input: a prop turns them off when it starts, and UsingItemLogciOver or an animation
 * callback turns them back on. Outcomes go back to itemUseingLogic through OffTouchUseItem, and
 * PropUseFail returns a prop held in LastPropData.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using WelroTro;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Customs;
using Spine;

public class BattleItemLogic : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by every instance; props clear it, and in this file only the
	/// break-shield and color-convert callbacks set it back to true.
	/// </summary>
	public static bool CanUseItem = true;
   
	/// <summary>
	/// Whichever instance ran Awake last is the one GetInstance returns.
	/// </summary>
	private static BattleItemLogic _battleItemLogic;
	public BattleItem battleItemPrefab;
	public Transform itemParent;
	public InstanceBrowe itemUseingLogic;
	public BlockManager blockManager;
	private Transform refreshAnimationTransform;

	[HideInInspector]
	public bool UsingItem;
	/// <summary>
	/// Set by BattleItem.InitItemData and by FireCrackerBlock.
	/// </summary>
	public bool UsingBombItem;
	public static bool IsPetFlyAni=false;//宠物攻击动画飞行

	// 用于判断是否使用以后，是否需要退回列表
	public WelroTro.Data.PlayerData.PropData LastPropData=null;
    
    #region 锤子道具
    /// <summary>
    /// The hammer target and its prop data are kept between ActiveCutItem and the animation event
    /// that lands the hit.
    /// </summary>
    Block _hammerBlock;
    PropData _hammerItemData;
    #endregion
    
    #region 变色道具
    Block convertSevenColorBlock;
    #endregion
    
	#region 打孩子炮仗道具
	Block fireCrackerTarget;
    public bool IsUsingFireCracker = false;
    /// <summary>
    /// The wait, in seconds, that BomComplte uses before it cleans up after the firecracker.
    /// </summary>
    float delayFlyTime;
	public int _damageDouble;
	#endregion

	void Start ()
	{
		
	}

	void Awake ()
	{
		_battleItemLogic = this;
	}

	void Update ()
	{
	}

	public static BattleItemLogic GetInstance ()
	{
		return _battleItemLogic;
	}

	public void UseItemsNormal (WelroTro.Data.PlayerData.PropData data)
	{
		// While another prop is in use, this call is ignored.
		if (UsingItem)
			return;
		WelrotroLog.Debug ("UseItemsNormal data " + data);
		// Only the shuffle skill is handled here; any other ID returns without setting UsingItem.
		if (data.Item_Skill_ID == LinesDefine.ITEM_SKILL_SHUFFLE) {
			UsingItem = true;
			blockManager.blockShuffle.Shuff (true);
		}
	}

	public void UseRefreshBlocksItem ()
	{
		if (UsingItem)
			return;
		// Blocks new props, marks a shuffle as running, shows the dark overlay and turns off board
		// input before the animation starts.
		CanUseItem = false;
        blockManager.blockShuffle.isShuffBlocks = true; 
		WelrotroLog.Debug ("UseItemsNormal data Refresh Item ");
		UsingItem = true;
		blockManager.particleManager.mengHeiTransform.gameObject.SetActive (true);
		blockManager.PlayerEventEnable = false;
		SkeletonAnimation refreshAnimation = blockManager.particleManager.CreateRefreshTransform ();
		refreshAnimationTransform = refreshAnimation.transform;
		// The shuffle waits for the refresh animation's Complete event.
		refreshAnimation.state.Complete += RefreshCompleteDelegate;
	}

	private void RefreshCompleteDelegate (Spine.AnimationState state, int trackIndex, int loopCount)
	{
		blockManager.particleManager.mengHeiTransform.gameObject.SetActive (false);
		// The overlay is hidden before the board is reshuffled.
		blockManager.blockShuffle.Shuff (true);
		refreshAnimationTransform.gameObject.SetActive (false);
	}

	/*
	 * 使用随机宠物技能道具
	 */ 
	public void UseRandomSkillItem()
	{
        CanUseItem = false;
		blockManager.battleLogic.battlePet.RandomPetReleaseSkillByItem();
		// The loop body clears IsPetFlyAni, so it runs at most once and queues a single shuffle
		// after 3 seconds.
		while(IsPetFlyAni)   //等待动画结束 宠物全部技能攻击飞向怪物
		{
            CanUseItem = false;

            blockManager.StartCoroutine(blockManager.DelayShuff(3));
            IsPetFlyAni = false;
		}
	}

	/*
	 * 使用彩虹道具
	 */ 
	public void UseCaiHongSkillItem(Block block,WelroTro.Data.PlayerData.PropData itemData)
	{
		CanUseItem = false;
        blockManager.PlayerEventEnable = false;

		// A pending rainbow guide redirects the prop to the center cell; with a map size of 9 that
		// is index 4, by integer division.
		if (blockManager.battleLogic.hasGuideCaiHong)
		{
			Block guideBlock = blockManager.GetBlockOfPos(BattleLogic.MAP_SIZE_X / 2, BattleLogic.MAP_SIZE_Y / 2);
			if (guideBlock!=null)
			{
				block = guideBlock;
			}

			// The guide flag is cleared even when the center cell is empty, so the guide can
			// redirect only once.
			blockManager.battleLogic.hasGuideCaiHong = false;
		}
		if (block!=null)
		{
			ConvertToSevenColorBlock(block);
		}

	}

	public void UseingItemNeedChooseBlock (WelroTro.Data.PlayerData.PropData data)
	{
		UsingItem = true;
        blockManager.PlayerEventEnable = false;
		WelrotroLog.Debug ("UseingItemNeedChooseBlock data " + data);
		// InitItemData parents the new item and starts it following the pointer.
		BattleItem battleItem = Instantiate (battleItemPrefab) as BattleItem;
		battleItem.InitItemData (this, data);
	}

	public void UsingItemLogciOver ()
	{
		// The normal end of a block-targeted prop: input comes back and new props are allowed.
		UsingItem = false;
        blockManager.PlayerEventEnable = true;
	}

	public void OffTouchUseItem (WelroTro.Data.PlayerData.PropData data, bool sucess)
	{
		itemUseingLogic.BackAppect (data, sucess);
	}

    public void PropUseFail()
    { 
        // Without a stored prop nothing happens, so a second call or a call after success does
        // nothing.
        if (LastPropData != null)
        {
            this.OffTouchUseItem(LastPropData, false);
            LastPropData = null;
            UsingItemLogciOver();
        }
    }

	#region ---------锤子.Hammer道具---------
	public void ActiveCutItem (Block block,WelroTro.Data.PlayerData.PropData itemData)
	{

		CanUseItem = false;
        blockManager.PlayerEventEnable = false;
		if (block != null) {
			
			UsingItem = true;
			_hammerBlock = block;
			_hammerItemData = itemData;
            SkeletonAnimation animation = block.blockManager.particleManager.CreateHammerTransform(block);
			// The hit is applied on the animation's Event callback, not when the animation
			// completes.
			animation.state.Event += this.EventDelegate;
			
		}
	}
	
	public void EventDelegate(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Hammer");
		// The block's elimination mode is set to SIDE before BeAttack runs, and the attack uses an
		// index one above the block's lastBeAttackIndex.
		_hammerBlock.blockData.eliminate = BlockData.BLOCK_ELIMINATE.SIDE;
		_hammerBlock.BeAttack(1,false,_hammerBlock.lastBeAttackIndex+1);
		blockManager.DropBlocks();
		if (_hammerBlock.blockData != null) 
		{
			/*所有的泡泡类型都有宠物爪印(target)*/
			if(_hammerBlock.blockData.elementID !=22 && _hammerBlock.blockData.elementID !=21)
				SubTargetNum(_hammerBlock);
		}
		// blockManager.itemFlag is cleared once the hit is done.
		blockManager.itemFlag = false;
	}			

    /*
   * 使用锤子破坏怪物防御
   */
    public void ActiveCutItemForBrokeDefeneSkill()
    {
        CanUseItem = false;
        blockManager.PlayerEventEnable = false;
        // The monster skill is cleared only when the shield-break animation completes, and that
        // handler also gives input back.
        SkeletonAnimation animation = blockManager.particleManager.CreateBreakShieldTransform();
        animation.state.Complete += PlayBrokeDefenceCompleteDelegate;
    }

    public void PlayBrokeDefenceCompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Hammer");
        blockManager.battleLogic.battleMoster.ClearMonsterSkill();
        CanUseItem = true;
        blockManager.PlayerEventEnable = true;
       
    }

    /// <summary>
    /// 消掉泡泡以后判断动物 和收集动物目标 的变化
    /// </summary>
    /// <param name="_block"></param>
    public void SubTargetNum(Block _block)
    {

        /*蓝色*/
        if (_block.blockData.category == BlockData.BlockCategory.BlockBlue)
        {
            // Branches are tested in order, so a block with a color category is counted as that
            // color before its element ID is checked, and at most one target is decremented.
            blockManager.battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetBlue);
        }
        /*红色*/
        else if (_block.blockData.category == BlockData.BlockCategory.BlockRed)
        {
            blockManager.battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetRed);
        }
        /*黄色*/
        else if (_block.blockData.category == BlockData.BlockCategory.BlockYellow)
        {
            blockManager.battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetYellow);
        }
        /*紫色*/
        else if (_block.blockData.category == BlockData.BlockCategory.BlockPurple)
        {
            blockManager.battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetPurple);
        }

        /*绿色*/
        else if (_block.blockData.category == BlockData.BlockCategory.BlockGreen)
        {
            blockManager.battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetGreen);
        }

        else if (_block.blockData.elementID == LinesDefine.BOX_BLOCK_ID)
        {
            blockManager.battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetBox);
        }
        else if (_block.blockData.elementID == LinesDefine.DIAMOND_BLOCK_ID)
        {
            blockManager.battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetDiamond);
        }

        /*消除随机炸弹*/
        else if (_block.blockData.category == BlockData.BlockCategory.BlockOther)
        {
            blockManager.battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetBomb);
        }
        
        // Runs for every block, even one that matched no target.
        blockManager.mapLoader.ChangeNowCategoryNum(_block);
        
     }

	private void ActiveCutItemComplete (Spine.AnimationState _state, int _trackIndex, int _loopCount)
	{
		
		blockManager.RemoveBlockFormMap(_hammerBlock.blockPosition_X, _hammerBlock.blockPosition_Y);
		_hammerBlock.DestroyByHammer ();
		blockManager.DropBlocks ();
	}

	#endregion ---------------

	#region ---------变色道具----------
	/// <summary>
	/// 将随机的指定的泡泡变成七色
	/// </summary>
	/// <param name="block">Block.</param>
	public void ConvertToSevenColorBlock(Block block)
	{
		// A null block returns before CanUseItem is touched.
		if (block == null) { return; }
		CanUseItem = false;
		convertSevenColorBlock = block;
		SkeletonAnimation animation = block.blockManager.particleManager.CreateColorConvertTransform(block);
		animation.state.Event += ConvertToSevenColorEventDelegate;
	}

	void ConvertToSevenColorEventDelegate (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		
		// Block data is built from element 33 and installed on the stored block. CheckData then
		// runs against that block, and the image is refreshed last.
		BlockData toSevenColorBlock = WelroTro.Data.Customs.ElementDataList.GetInstance().GetBlockForElement(WelroTro.Data.Customs.ElementDataList.GetInstance().GetElementForID(33));
		convertSevenColorBlock.SetBlockData(toSevenColorBlock);
		toSevenColorBlock.CheckData(convertSevenColorBlock, convertSevenColorBlock.blockManager);
		toSevenColorBlock.GetBlockImageName();
		convertSevenColorBlock.ShowRootImage();
		convertSevenColorBlock.SetSkillFlagSprite(false);
		// The board reshuffles half a second after the conversion, and props are allowed again
		// straight away.
		blockManager.StartCoroutine (blockManager.DelayShuff (0.5f));
		CanUseItem = true;
	}
	#endregion

	#region ----------打炮仗道具-----------
    /// <summary>
    /// 使用打炮仗道具
    /// </summary>
    /// <param name="block"></param>
    /// <param name="data"></param>
	public void FireCrackerBlock(Block block,PropData data)
	{
		WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Skill_Bomb4");
		// Marks a bomb prop and a firecracker as in use, blocks new props and shows the black
		// mask.
		UsingBombItem = true;
	    this.IsUsingFireCracker = true;
        CanUseItem = false;
        BlockBlackMask blackMask = blockManager.blackMask;
        blackMask.ChangeShowHidden(true);

        fireCrackerTarget = block;
		BlockSpecial fireCrackerSpecialData = BlockSpecial.Copy(data.Item_Skill_SpecialData);
		blockManager.ATK_SUM = 0; //清空上一次的色泡积累伤害
        blockManager.specialBlockManager.specialBombGrid.CreateBombTipOnBlock(block, fireCrackerSpecialData, true );

        GridBombTip[] bombTips = blockManager.specialBlockManager.specialBombGrid.tips;

        //加这次攻击的 指数
        blockManager.attackIndex++;
        /*
        * 为受到炸弹影响的泡泡，添加相应炸弹标记
        */
        for (int i = 0; i < bombTips.Length; i++)
        {
            // Only tips within one cell of the target on both axes get a bomb, which is at most a
            // 3x3 area. With 10 tips, tip 4 waits 0.2 + 0.05 × 4 = 0.4 s, while the center always
            // fires at 0.2 s.
            GridBombTip bombTip = bombTips[i];
            if (bombTip != null && 
                Mathf.Abs(bombTip.x - block.blockPosition_X) <= 1 &&
                Mathf.Abs(bombTip.y - block.blockPosition_Y) <= 1)
            {
                float delayTime = 0.2f + 0.5f / bombTips.Length * i;
                if (bombTip.x == block.blockPosition_X && bombTip.y == block.blockPosition_Y)
                {
                    delayTime = 0.2f;
                }
                Block targetBlock=blockManager.GetBlockOfPos(bombTip.x, bombTip.y);
                
                // Missing, data-less and empty-category cells are skipped.
                if (targetBlock != null && targetBlock.blockData != null && targetBlock.blockData.category != BlockData.BlockCategory.BlockEmpty)
                    blockManager.specialBlockManager.specialBombGrid.AddBombOnMapPos(bombTip.x, bombTip.y, delayTime, false, true);
            }
        }
        delayFlyTime = 3f;
        blockManager.specialBlockManager.specialBombGrid.ClearShowTips();
        blockManager.particleManager.CreateBombCenterTransform(block);
        blockManager.specialBlockManager.specialBombGrid.UpDataBombTime();
        // The coroutine is started by name, so this string must match the method name exactly.
        StartCoroutine("BomComplte");
	}
    /// <summary>
    /// 炮仗炸完后的所有数据
    /// </summary>
    /// <returns></returns>
    IEnumerator BomComplte()
    {
        // After the wait, blocks drop, every pet's attack list is cleared, and the flags and mask
        // are reset.
        yield return new WaitForSeconds(delayFlyTime);
       
        blockManager.DropBlocks();

        List<BattlePetData> petList = PetSkill.GetInstance().petList;
        for (int j = 0; j < petList.Count; j++)
        {
            BattlePetData _battPetData = petList[j];

            if (_battPetData != null)
            {
                _battPetData.ClearAttackList(); //清1空攻击列表
            }
        }
        blockManager.itemFlag = false;
        this.IsUsingFireCracker = false;
        BlockBlackMask blackMask= blockManager.blackMask;
        blackMask.ChangeShowHidden(false);
    }
	#endregion

    /// <summary>
    /// A property over the public _damageDouble field; PepperItem sets it and MinusDamageDouble
    /// counts it down.
    /// </summary>
    public int damgeDouble
    {
        set
        {
            _damageDouble = value;

        }
        get
        {
            return _damageDouble;
        }
    }
    public void PepperItem(int _skillVale)
    {
		WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Chilli");
        // Pepper replaces the current value instead of adding to it.
        damgeDouble = _skillVale;
    }
    public void AddStep (int _itemStep)
    {
         // The value is added to the level's remaining moves.
         blockManager.battleLogic.levelMoves += _itemStep;
    }

    public void MinusDamageDouble()
    {
        damgeDouble--;
        // Never goes below 0: a value of 0 becomes -1, then is clamped back to 0.
        damgeDouble = damgeDouble < 0 ? 0 : damgeDouble;
    }
}
