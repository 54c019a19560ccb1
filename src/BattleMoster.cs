/*
 * Drives the monster side of a block-matching battle: it builds one BattleMosterData per level
 * monster with its model and HP bar, previews and applies block damage, counts deaths, gives score
 * and rewards, steps the camera to the next monster, and runs monster skills that fly new blocks
 * or mucus onto the board. InitMosterData builds the list once, and StartGame then places the
 * first monster's HP bar. In a turn, ReadyAttackHP previews damage and sets roundMonsterDie, and
 * AttackHP then applies it; a death schedules DelayMoveCam, which steps the camera through
 * MoveCamare, while CameraMoveOver and MoveCamareOver finish a move. After the player's move,
 * MonsterUnderAttackOver may start BattleMosterSkill, and ResetMosterState clears the per-round
 * flags and counts the skill down.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Level;
using WelroTro.Data.Customs;
public class BattleMoster : MonoBehaviour
{
  /// <summary>
  /// Guards InitData so the monster models and HP bars are built only on the first InitMosterData
  /// call; later calls only run StartGame.
  /// </summary>
  private bool isFirstInit=true;
  /// <summary>
  /// One entry per level monster, in level order; its index matches the monsterPlaces slot and the
  /// yinying entry that InitData filled for it.
  /// </summary>
  public List<BattleMosterData> mosterList;
  public BattleLogic battleLogic;
  public AttackHPAnimationManager attackHPAnimationManager;
  public GameObject missObject;
  public ShieldAnimation shieldobj;
  public GameObject shieldObj;
  public Transform blockAttachmentPrefabs;
  public int LastReadyAttack;//本回合怪物掉血
  /// <summary>
  /// Current target in mosterList. It is private and only GetBattleMoster writes it; -1 means no
  /// monster is left.
  /// </summary>
  private int mosterIndex;//当前怪物下标
  [HideInInspector]
  public int deadMoster;//已死亡怪物
  [HideInInspector]
  public int totalDead;//已死亡怪物
   public Transform flyTrans;
  /// <summary>
  /// Camera steps still queued. AttackHP adds one when a monster that is not last in the list dies,
  /// and MoveCamare spends one per step.
  /// </summary>
  public int moveCamera;//移动次数  
  public Transform rewardTrans;
  public Transform ShowHpTrans;
  public Transform showMosterTrans;
  /// <summary>
  /// Set to true when MosterStartSkill begins casting.
  /// </summary>
  public bool skillOver;//根据技能移动个数判断所以技能动画是否播完
  public MapLevelWin mapLevelWin;
  /// <summary>
  /// Counts skill flights launched by MosterStartSkill; the mucus branch reads a zero here as
  /// "nothing in flight".
  /// </summary>
  public int mosterSkillNum;//怪物实际施放技能的个数,有可能不为砖块上能为施放技能的砖块个数
  /// <summary>
  /// Index of the monster the camera should show next; incremented on each death and read by
  /// CameraMoveOver.
  /// </summary>
  public int camerMosterIndex;
  public Transform beAttackedParticle;
  /// <summary>
  /// Ensures the hurt animation plays at most once per round; ResetMosterState clears it.
  /// </summary>
  public bool playUnderAttack;
  public Transform dieSmoke;
  [HideInInspector]
  public bool camareMoveing;
  [HideInInspector]
  public BlockManager manager;
  [HideInInspector]
  public bool roundMonsterDie;
  /// <summary>
  /// Damaging hits landed this round; ResetMosterState sets it back to zero.
  /// </summary>
  private int attackNum;
  [HideInInspector]
  public bool canMonsterSkill;
  void Start()
  {
    
  }
  /// <summary>
  /// Waits two seconds of game time, then runs InitMosterData.
  /// </summary>
  System.Collections.IEnumerator DelayInitMonsterData()
  {
    yield return new WaitForSeconds(2f);
    
    InitMosterData();
  }
  void Update()
  {
  }
  //初始化怪物数据
  public void InitMosterData()
  {
		// InitData yields only while an asset bundle loads, so StartGame below may run while
		// mosterList is still empty or partly filled. If StartGame finds no entries, it returns
		// without placing a bar.
		if (isFirstInit ) {

			Transform[] monsterPlaces = this.battleLogic.mainCameras.monster;
			StartCoroutine (InitData (monsterPlaces));

			isFirstInit = false;
		}
		StartGame ();

   
	}
  /// <summary>
  /// Builds a fresh mosterList from the level's monster table, one model and one HP bar per
  /// monster, each model parented to the matching monsterPlaces slot. It must stay a coroutine
  /// because the A view version waits for each model's asset bundle to load.
  /// </summary>
  public IEnumerator InitData(Transform[] monsterPlaces)
  {
    mosterList = new List<BattleMosterData>();
    
    IList<MosterData> mosterlevel = CustomsDataList.GetInstance().levelData.levelMoster;
    // If the level has no monster table, an empty list is used instead, so the main loop adds no
    // monsters; HiddenSton is called on the main cameras.
    if(null== mosterlevel)
    {
      mosterlevel = new List<MosterData>();
      battleLogic.mainCameras.HiddenSton();
      for (int i = 0; i < mosterlevel.Count; i++) {
				battleLogic.mainCameras.yinying [i].gameObject.SetActive (false);


			}


    }
    
    for (int i = 0; i < mosterlevel.Count; i++)
    {
      BattleMosterData battleMosterData = new BattleMosterData();
      battleMosterData.mosterData = mosterlevel[i];

      battleMosterData.mosterHP = mosterlevel[i].HP;
      
      battleMosterData.mosterTrans = transform;
      // readyHP starts equal to the full HP, just like mosterHP.
      battleMosterData.readyHP = mosterlevel[i].HP;

      battleMosterData.mosterSurv = BattleMosterData.MOSTER_TYPE.SURVIVAL;
      battleMosterData.mosterShowData = MosterShowDataList.GetInstance().GetMosterForID(battleMosterData.mosterData.mosterIcon.ToString());

        GameObject mosterPrefabs;

				// The A view version loads each model from the bundle "common/" plus the icon
				// number, polling once per frame until the request is done. Every other version
				// uses one fixed Resources prefab for all monsters.
				if(ViewVersonManager.instance.viewVersonType==ViewVersonManager.ViewVersonType.ViewVersonA)
				{
          string _monsterName = "common/" + mosterlevel[i].mosterIcon;

          AssetResources.instance.LoadAssetBundleByName(_monsterName);
          while (!AssetResources.instance.IsRequestDone(_monsterName))
          {
            yield return 0;
          }

          mosterPrefabs = AssetResources.instance.GetContentsByMainAssete<GameObject>(_monsterName, "common");
        }
				else//切换试玩平台进行测试
				{
					mosterPrefabs = Resources.Load("Prefabs/Monster_prefabs/monster_B") as GameObject;
				}
       
      
      showMosterTrans = mosterPrefabs.transform;
      Transform mosterTrans = Instantiate (showMosterTrans) as Transform;
    
      mosterTrans.parent = monsterPlaces[i];

        // Model scale is chosen by icon number: 1, 2, 3, 4, 6 and 7 give 1; 100 to 2000 give 0.42;
        // 2005 and 2006 give 1.2; any other icon above 2000 gives 1.3; anything else gives 1. For
        // example, icon 150 is drawn at 0.42.
        if (mosterlevel[i].mosterIcon == 2 || mosterlevel[i].mosterIcon == 4 || mosterlevel[i].mosterIcon == 1||mosterlevel[i].mosterIcon == 3 || mosterlevel[i].mosterIcon == 7 || mosterlevel[i].mosterIcon == 6) {
          mosterTrans.localScale = new Vector3 (1f, 1f, 1f);
				}
        else if (mosterlevel[i].mosterIcon >= 100 && mosterlevel[i].mosterIcon <= 2000) {
          mosterTrans.localScale = new Vector3 (0.42f, 0.42f, 0.42f);
        } else if (mosterlevel[i].mosterIcon > 2000) {
          if (mosterlevel[i].mosterIcon == 2005 || mosterlevel[i].mosterIcon == 2006) {
            mosterTrans.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
          } else {
            mosterTrans.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
          }

        }
        else {
          mosterTrans.localScale = new Vector3 (1f, 1f, 1f);
        }
      mosterTrans.localPosition = new Vector3(0, 6.28f, -1);
      mosterTrans.localEulerAngles = new Vector3(0, 0, 0);
      battleMosterData.mosterTrans = mosterTrans;

      BoxCollider2D box = mosterTrans.GetComponent<BoxCollider2D>();
      // The HP bar is anchored 10% above the top of the model's BoxCollider2D; the prefab must
      // carry that collider.
      battleMosterData.mosterHeight = box.bounds.size.y * 1.1f;

      // The component is fetched as MonsterAnimationNew and held as MonsterShow, so it is added at
      // run time when the prefab lacks it, and then given the hit particle and this manager.
      MonsterShow monsterShow =  mosterTrans.GetComponent<MonsterAnimationNew>();
      if(monsterShow ==null)
      {
        mosterTrans.gameObject.AddComponent<MonsterAnimationNew>();
        monsterShow = mosterTrans.GetComponent<MonsterAnimationNew>();

      }
      monsterShow.particleTrans=beAttackedParticle;
      monsterShow.battleMoster = this;

      // Each HP bar is made under this object's parent at a default spot, then moved to the screen
      // point over the monster's head and raised 6 units.
      Transform showHPTrans = Instantiate(ShowHpTrans) as Transform;
      showHPTrans.parent = transform.parent;
      showHPTrans.localPosition = new Vector3(0, 377, 0);
      showHPTrans.localScale = new Vector3(1, 1, 1);

      Vector3 MosterWorldPos = new Vector3(mosterTrans.position.x, mosterTrans.position.y+ battleMosterData.mosterHeight, mosterTrans.position.z);
      UGUI3DTo2D PosConvert = new UGUI3DTo2D();
      Vector3 UIPos = PosConvert.WorldGetUIPos(MosterWorldPos);

      showHPTrans.transform.position = UIPos;
      showHPTrans.transform.localPosition = new Vector3(showHPTrans.transform.localPosition.x, showHPTrans.transform.localPosition.y + 6, showHPTrans.transform.localPosition.z);

      battleMosterData.showHPTrans = showHPTrans;
      // Only the first monster's bar starts visible; CameraMoveOver shows the others when the
      // camera reaches them.
      if (i != 0)
      {
        battleMosterData.showHPTrans.gameObject.SetActive(false);
          
      }
      else
      {
        battleMosterData.showHPTrans.gameObject.SetActive(true);

        // If the first bar's local y falls outside 170 to 900, it is pulled to a fixed height of
        // 719.
        if (showHPTrans.transform.localPosition.y < 170|| showHPTrans.transform.localPosition.y > 900)
        {
          showHPTrans.transform.localPosition = new Vector3(showHPTrans.transform.localPosition.x, 719, showHPTrans.transform.localPosition.z);
        }
      }

      // Sets the skill countdown and skill type before the monster joins the list.
      battleMosterData.ReloadSkillMove();
      battleMosterData.CreateSkillType();

      mosterList.Add(battleMosterData);
        battleLogic.mainCameras.yinying[i].gameObject.SetActive (true);

    }
  }
  //获取怪物
  public BattleMosterData GetBattleMoster()
  {
    // A null list triggers initialisation here, so callers may ask for the target before the level
    // is built.
    if(null==mosterList)
    {
      InitMosterData();
    }
    // Once mosterIndex is -1, every later call returns null, because only this method writes the
    // index.
    if(mosterIndex<0 || mosterList.Count<=0)
    {
      mosterIndex = -1;
      return null;
    }
    // A dead current monster moves the index forward by exactly one slot per call, and the monster
    // in that slot is returned without checking whether it is alive. For example, with 3 monsters
    // and slot 0 dead, the call returns slot 1; with slot 2 dead, the index runs past the end and
    // becomes -1.
    if (mosterList[mosterIndex].mosterSurv != BattleMosterData.MOSTER_TYPE.SURVIVAL)
    {
      mosterIndex++;
      WelrotroLog.Debug("mosterList [mosterIndex]:" + mosterIndex);
      if (mosterIndex >=  mosterList.Count)
      {
        mosterIndex = -1;
        return null;
      }
      
    }
    return mosterList[mosterIndex];
  }
	[HideInInspector]
	private bool willMoveCamare;
  /// <summary>
  /// Finishes a camera move. It clears the moving flags, sets the current map scene to
  /// currentMonsterIndex / 2, hides the scene before it and shows it and the next one. For example,
  /// index 5 gives scene 2, so scene 1 is hidden and scenes 2 and 3 are shown.
  /// </summary>
  public void MoveCamareOver()
  {
    camareMoveing = false;
	  willMoveCamare = false;

    battleLogic.mainCameras.curMapScene = battleLogic.mainCameras.currentMonsterIndex / 2;
    battleLogic.mainCameras.SetMapSceneVisible(battleLogic.mainCameras.curMapScene - 1, false);
    battleLogic.mainCameras.SetMapSceneVisible(battleLogic.mainCameras.curMapScene, true);
    battleLogic.mainCameras.SetMapSceneVisible(battleLogic.mainCameras.curMapScene + 1, true);
   
    // With light protect at 2, the board is restored through SetDataWithCamereMoveOver; otherwise
    // only the block colours are reset.
    if (PlayerInfo.instance.playerData.playerLightProtect == 2)
    {
      battleLogic.blockManager.SetDataWithCamereMoveOver();
    }
    else
    {
       battleLogic.blockManager.ResetBlockShowcolos();
    }
	}
  //怪物死亡镜头移动
  public void MoveCamare()
  {
    if (moveCamera > 0)
    {
      moveCamera--;
      battleLogic.mainCameras.currentMonsterIndex++;
      battleLogic.mainCameras.changeScene = true;
      // Two monsters share one map scene; the scene is found from the index before the step. For
      // example, a new index of 4 gives (4 - 1) / 2 = 1. A scene change hides the one behind it
      // and shows the new one and the one after; otherwise only the next scene is shown ahead of
      // time.
      int monsterMapScene= (battleLogic.mainCameras.currentMonsterIndex -1) / 2;
      if (monsterMapScene != battleLogic.mainCameras.curMapScene)
      {
        battleLogic.mainCameras.curMapScene = monsterMapScene;
        battleLogic.mainCameras.SetMapSceneVisible(battleLogic.mainCameras.curMapScene - 1, false);
        battleLogic.mainCameras.SetMapSceneVisible(battleLogic.mainCameras.curMapScene, true);
        battleLogic.mainCameras.SetMapSceneVisible(battleLogic.mainCameras.curMapScene + 1, true);
      }
      else
      {
        battleLogic.mainCameras.SetMapSceneVisible(battleLogic.mainCameras.curMapScene + 1, true);
      }

      if (!battleLogic.mainCameras.changeScene)
      {
        battleLogic.mainCameras.Map_ID++;
        battleLogic.mainCameras.Map_State = true;
      }

      manager = battleLogic.blockManager;
      BlockBlackMask mask = battleLogic.blockManager.blackMask;
      // While the camera moves, the board is covered by the black mask when light protect is 2, or
      // else dimmed. MoveCamareOver later undoes whichever was used.
      if (PlayerInfo.instance.playerData.playerLightProtect == 2)
      {
        mask.ChangeShowHidden(true);
      }
      else
      {
        battleLogic.blockManager.DimBlockShowcolos();
      }
      battleLogic.mainCameras.ButtonOnClick(mask);

    }
    else
    {
      MoveCamareOver();
    }

  }
  //怪物受击事件 1 怪物受到攻击 2 展示攻击UI血量 3 怪物受击判断 
  public void ReadyAttackHP(int attackHP, BlockData.BlockCategory blockCategory = BlockData.BlockCategory.BlockNone)
  {
    // The double-damage item doubles the preview here, and AttackHP receives its own attack value
    // separately.
    if (BattleItemLogic.GetInstance().damgeDouble > 0)
    { attackHP *= 2; }

    BattleMosterData monster = GetBattleMoster();
    if (null == monster)
    {
      return;
    }
    // A block whose category matches the monster's defense deals nothing. The shield and miss
    // marker are shown, except for the -1 value, which hides them.
    if (blockCategory == monster.GetDefenseType() 
      && blockCategory!=BlockData.BlockCategory.BlockNone)
    {
      if (attackHP == -1)
      {
        monster.GetMosterShield().SetShieldImageActive(false);
        missObject.SetActive(false);
      }
      else
      {
        monster.GetMosterShield().SetShieldImageActive(true);
        missObject.SetActive(true);
        monster.GetMosterShield().ChangeShowShield();
      }
      attackHP = 0;
    }
    //自爆 -1 不消耗手机时，hp不会--
    if (attackHP == -1)
    {
      attackHP = 0;
    }
    MosterTextHp mosterTextHp = monster.GetMosterTextHp();
    if (!mosterTextHp.gameObject.activeSelf)
    {
      mosterTextHp.gameObject.SetActive(true);
      if (ViewVersonManager.instance.viewVersonType == ViewVersonManager.ViewVersonType.ViewVersonB)
      {
        mosterTextHp.gameObject.SetActive(true);
      }
    } 
    mosterTextHp.ChangeShowText(attackHP, monster.mosterHP);
    MosterHpShow mosterHpShow = monster.GetMosterHPShow();
    // This works out to (current HP - attack) / full HP. For example, full 100, current 60 and
    // attack 20 give 1 - (20 + 100 - 60) / 100 = 0.4, and an overkill is clamped to 0.
    float readyHpValue = 1-(float)(attackHP + monster.mosterData.HP - monster.mosterHP)/ monster.mosterData.HP;
    readyHpValue = Mathf.Max(readyHpValue, 0);
    mosterHpShow.ShowreadyHP(readyHpValue, 0);
    // An attack equal to the remaining HP already counts as a kill; for example, 30 HP against an
    // attack of 30 sets roundMonsterDie.
    if (monster.mosterHP <= attackHP)
    {
      roundMonsterDie = true;
      missObject.SetActive(false);
      
    }
    else
      roundMonsterDie = false;

  }
  //AttackHP 后的刷新 重新加载怪物血量条数值
  public void ReloadHPShow()
  {
    BattleMosterData monster = GetBattleMoster();
    if (null == monster)
    {
      return;
    }
    monster.ReloadMosterText();
    MosterHpShow mosterHpShow = monster.GetMosterHPShow();
    float readyHpValue =1- (float)(monster.mosterData.HP-monster.mosterHP) / (float)monster.mosterData.HP;
    readyHpValue = Mathf.Max(readyHpValue, 0);
    mosterHpShow.ShowreadyHP(readyHpValue, 0);
    readyHpValue = (float)(monster.mosterHP) / (float)monster.mosterData.HP;
    readyHpValue = Mathf.Max(readyHpValue, 0);
    mosterHpShow.ShowHP(readyHpValue);
  }
  //怪物受击事件 4 飘字 5 改变血量条
  public void AttackHP(int attack, BlockData.BlockCategory category, bool deleMyself = false)
  {
    // Hides the bar of any monster already at zero HP before the new hit is handled.
    HideZeroHpTransform();
    BattleMosterData monster = GetBattleMoster();
    if(null==monster)
    {
      return;
    }
    // The shield animation, sound and the text "免" play only for a defended hit that is not a
    // self-destruct.
    if (category == monster.GetDefenseType()&&category!=BlockData.BlockCategory.BlockNone && !deleMyself)
    {
      monster.GetMosterShield().ChangeShowShieldAttack();
      MosterHpShow mosterHpShow_ = monster.GetMosterHPShow();
      mosterHpShow_._missobj = missObject;
      mosterHpShow_.Miss(category);
      shieldobj.PlayShieldAnimation();
      WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Moster_Shield");
      attackHPAnimationManager.ShowAttackHP("免",0,false);
    }
    // The return covers every hit whose category equals the defense type, including self-destruct
    // hits and BlockNone against a monster whose defense is BlockNone.
    if (monster.GetDefenseType() == category)
    {
      return;
    }

    Text hptext = monster.mosterTrans.GetComponent<Text>();


    monster.mosterHP -= attack;
		attackNum ++;

    // The combo index is shown one-based next to the damage, and the doubled flag comes from the
    // same item check as ReadyAttackHP.
    attackHPAnimationManager.ShowAttackHP("-" + attack, battleLogic.blockManager.comboUI.NowShowIndex + 1,BattleItemLogic.GetInstance().damgeDouble>0);
    MosterHpShow mosterHpShow = monster.GetMosterHPShow();
    float readyHpValue = (float)monster.mosterHP / (float)monster.mosterData.HP;
    readyHpValue = Mathf.Max(readyHpValue, 0);
    mosterHpShow.ShowHP(readyHpValue);
    mosterHpShow.ShowreadyHP(readyHpValue,attack);
    // roundMonsterDie lets the preview's decision kill the monster even when mosterHP has not
    // dropped to zero.
    if (monster.mosterHP <= 0||roundMonsterDie)
    {
      monster.mosterSurv = BattleMosterData.MOSTER_TYPE.DIE;
      monster.showHPTrans.gameObject.SetActive(false);
      roundMonsterDie = true;

     camerMosterIndex++;
      deadMoster++;
      totalDead++;

      int _score= monster.mosterData.baseScore;
      _score = _score > 0 ? _score : 1000;
      Debug.Log("怪物死亡得分::::::_score" + monster.mosterData.baseScore + "；；；怪物编号:" + totalDead);
      LevelTaskManager.getInstance().AddTaskData(LevelTaskManager.getInstance().Type9);
      // Kill score grows with the running kill count: baseScore times totalDead. For example, a
      // base of 200 on the third kill adds 600.
      battleLogic.AddSocre(monster.mosterData.baseScore*totalDead, 1);
      // A camera step is queued only when another monster follows in the list.
      if (mosterIndex < mosterList.Count - 1&& mosterIndex >=0)//怪物死亡镜头向右移动
      {
       
        moveCamera = moveCamera + 1;
       
      }
      // A second death in the same round hides this model at once; the first one is left to its
      // death animation.
      if(haveDieMonster)
      {
        monster.mosterTrans.gameObject.SetActive(false);
      }
      
      GiveMosterReward(monster);
      battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetMonster, 1);
      // roundMonsterDie was set to true just above, so this block runs on every death: it flags
      // the model for deletion, records a death this round and clears roundMonsterDie for the next
      // hit.
      if (roundMonsterDie)
      {
        monster.GetMosterShow().del = true;

        haveDieMonster = true;
        roundMonsterDie = false;
      }
      canMonsterSkill = true;
      camareMoveing = true;
	    battleLogic.mainCameras.yinying [this.mosterIndex].gameObject.SetActive (false);
		// The first death in a round starts the delayed camera move; later deaths rely on the
		// coroutine that is already pending.
		if (!willMoveCamare) {
		  willMoveCamare = true;
		  StartCoroutine (DelayMoveCam (2f));
		}

        WelrotroLog.Debug("mosterindex:" + mosterIndex + "死亡");
    }

    // The hurt animation plays once per round, but the hurt sound, delayed 0.05 s, plays on every
    // damaging hit.
    if (!playUnderAttack)
    {
      monster.GetMosterShow().PlayUnderAttackBaseLayer();
      playUnderAttack = true;
    }
    StartCoroutine(DelayPlayHurtSound(0.05f));
  }
  public IEnumerator DelayPlayHurtSound(float time)
  {
    yield return new WaitForSeconds(time);
    WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Monster_Hurt");
  }
  /// <summary>
  /// Hides the HP bar of each monster whose HP is zero or below; entries that are null are skipped.
  /// </summary>
  public void HideZeroHpTransform()
  {
		
    foreach (BattleMosterData monster in  mosterList)
    {
      if(null!= monster && monster.mosterHP <= 0)
      {
        monster.showHPTrans.gameObject.SetActive(false);
      }
    }
  }
  //怪物死亡后 进行死亡怪物的处理
  public IEnumerator DelayMoveCam(float time)
  {
    yield return new WaitForSeconds(time);
    DeathMosterShowDead();
   IList<MosterData> levelMonster_ = CustomsDataList.GetInstance().levelData.levelMoster;
    if (levelMonster_ == null)
    {
      yield break;
    }
    int _count = levelMonster_.Count;
    if (totalDead < _count)
    {
      MoveCamare();
    }

	}
  /// <summary>
  /// It is called twice per death. The first call, with virus true, can only spawn the virus reward
  /// (levels above 5) and then schedules the second call, 0.3 s later if there was a virus reward
  /// or 0.01 s otherwise. The second call, with virus false, can only spawn the germ reward (levels
  /// above 5) and schedules nothing, which ends the chain.
  /// </summary>
  void GiveMosterReward(BattleMosterData battleMosterData,bool virus=true)
  {
    if (battleMosterData.mosterData.rewardGerms > 0 && !virus && CustomsDataList.GetInstance().levelData.levelManager.levelID > 5)
    {
      Transform rewardT = Instantiate(rewardTrans) as Transform;

      rewardT.parent = transform.parent;
      rewardT.localScale = new Vector3(1, 1, 1);
      rewardT.localPosition = transform.localPosition;
      MosterReward monsterReward = rewardT.GetComponent<MosterReward>();
      monsterReward.rewardType = MosterReward.REWARD_TYPE.GERM;
      monsterReward.rewardNum = battleMosterData.mosterData.rewardGerms;
      monsterReward.InitReward();
      battleLogic.battleRewardGerms += battleMosterData.mosterData.rewardGerms;

    }
    bool moreReward = false;
    if (battleMosterData.mosterData.rewardVirus > 0&& virus)
    {
      moreReward = true;
        if (CustomsDataList.GetInstance().levelData.levelManager.levelID > 5 )
        {
          Transform rewardT = Instantiate(rewardTrans) as Transform;
          rewardT.parent = transform.parent;
          rewardT.localScale = new Vector3(1, 1, 1);
          rewardT.localPosition = transform.localPosition;
          MosterReward monsterReward = rewardT.GetComponent<MosterReward>();
          monsterReward.rewardType = MosterReward.REWARD_TYPE.VIRUS;
          monsterReward.rewardNum = battleMosterData.mosterData.rewardVirus;
          monsterReward.InitReward();
          battleLogic.battleRewardVirus += battleMosterData.mosterData.rewardVirus;
        }

    }
    if (virus)
    {
      if (moreReward)
      {
        StartCoroutine(RewardMosterGerm(battleMosterData, 0.3f));
      }
      else
      {
        StartCoroutine(RewardMosterGerm(battleMosterData, 0.01f));
      }
    }
  }
  IEnumerator RewardMosterGerm(BattleMosterData battleMosterData,float time)
  {
    yield return new WaitForSeconds(time);
    GiveMosterReward(battleMosterData,false);
  }
  /// <summary>
  /// Falls back to BlockNone when no monster is left.
  /// </summary>
  public BlockData.BlockCategory GetDefenseType()
  {
    if(null== GetBattleMoster())
    {
      return BlockData.BlockCategory.BlockNone;
    }
    return GetBattleMoster().GetDefenseType();
  }
  /// <summary>
  /// The first call after ResetMosterState only arms canMonsterSkill and returns false, so a skill
  /// is tried on the next call or right after a death. The result is true only when the attack
  /// animation started.
  /// </summary>
  public bool MonsterUnderAttackOver()
  {
    WelrotroLog.Debug("MonsterUnderAttackOver");
	  bool monsterAttack = false;
    if (canMonsterSkill)
    {
      monsterAttack = BattleMosterSkill();
	    return monsterAttack;
		}
        else
        {
      canMonsterSkill = true;

      return false;
   }
   }
    /// <summary>
    /// Plays the removal of each dead monster whose model is still active, through its
    /// MonsterAnimationNew component.
    /// </summary>
    public void DeathMosterShowDead()
    {
     
      foreach (BattleMosterData monster in mosterList)
      {
        if (monster != null && monster.mosterSurv != BattleMosterData.MOSTER_TYPE.SURVIVAL && monster.mosterTrans != null&&monster.mosterTrans.gameObject.activeSelf)
        {
          MonsterShow monsterShow = monster.mosterTrans.GetComponent<MonsterAnimationNew>();
          monsterShow.MosterDel();
        }
      }
    }
  //怪物执行施放技能
  public bool BattleMosterSkill()
  {
    
    BattleMosterData monster = GetBattleMoster();
    if(null== monster)
    {
      MonsterSkillOver();

      return false;
    }
    if (monster.mosterSurv == BattleMosterData.MOSTER_TYPE.DIE )
    {
      MonsterSkillOver();
      return false;
    }
    // With no skill, the guard flag is cleared first, so the end of the phase is reported even if
    // it had been reported before.
    if (monster.skillMove == -1 || monster.skillType == BattleMosterData.MOSTERSKILL_TYPE.NONE)
    {
      mosterSkillOver_ = false;
      MonsterSkillOver();
      monster.ReloadMosterText();
      WelrotroLog.Debug("return2");
      return false;
    }
    // skillMove is a countdown that ResetMosterState lowers each round; at zero the attack
    // animation plays, and any other value just ends the phase.
    if (monster.skillMove == 0)
    {
      if (monster.skillType == BattleMosterData.MOSTERSKILL_TYPE.PAKAN)
      {
        WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Flyout");
      }
      monster.GetMosterShow().battleMosterData = monster;
      monster.GetMosterShow().PlayAttackBaseLayer();
      
      return true;
    }
    else
    {
      MonsterSkillOver();
      monster.ReloadMosterText();
      return false;
    }
   
  }
  /// <summary>
  /// Makes sure the block manager is told at most once that the monster phase ended;
  /// ResetMosterState and the forced paths clear it.
  /// </summary>
  public bool mosterSkillOver_;

  /// <summary>
  /// Nothing is reported while a battle item is in use, and the flag stays false, so a later call
  /// can still report.
  /// </summary>
  public void MonsterSkillOver()
  {
    if (!mosterSkillOver_ && !battleLogic.blockManager.battleItem.UsingItem)
    {

      mosterSkillOver_ = true;
      battleLogic.blockManager.MonsterSkillOver();
     
    }
    
  }
  //怪物执行技能
  public void MosterStartSkill(BattleMosterData mosterData)
  {
    skillOver = true;
    List<Block> skillBlockList = GetSkillBlock(mosterData.skillType);
    
    if (mosterData.skillType == BattleMosterData.MOSTERSKILL_TYPE.PAKAN || mosterData.skillType == BattleMosterData.MOSTERSKILL_TYPE.TOOTH)
    {

      for (int i = 0; i < mosterData.mosterData.skillNumber; i++)
      {
        // With no target left, the skill is ended at once and its countdown reset before
        // returning. For example, a skillNumber of 3 against 2 targets launches two flights and
        // ends the skill on the third pass.
        if (skillBlockList.Count <= 0)
        {
			   mosterSkillOver_ = false;
		       MonsterSkillOver();
		       mosterData.ReloadSkillMove();
		      return;
		}
        mosterSkillNum++;
        int index = Random.Range(0, skillBlockList.Count);
        BlockData newData = mosterData.GetSkillNewBlockData();
        if(mosterData.skillType == BattleMosterData.MOSTERSKILL_TYPE.PAKAN)
        {
          // Blocks created by PAKAN are marked as newly made in their muncher settings.
          newData.muncherSettings.isNewCreate = true;
        }
		    //飞行得到的目标碰撞砖块可以被取消
		    Transform skillFly = Instantiate (flyTrans) as Transform;
        skillFly.parent = battleLogic.battlePet.transform;
        skillFly.localScale = new Vector3(1, 1, 1);
        Vector3 sPos = mosterData.GetMosterSkillVec3();
        Vector2 movePos = (Vector2)battleLogic.mainCameras.nowCamera.GetComponent<Camera>().WorldToScreenPoint(sPos);
        movePos = (Vector2)battleLogic.downCamera.ScreenToWorldPoint(movePos);
        movePos = new Vector2(movePos.x - battleLogic.downCamera.transform.position.x, movePos.y - battleLogic.downCamera.transform.position.y); 
        skillFly.localPosition =new Vector3( movePos.x, movePos.y, 0);
        WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Create_Monster_Tooth");
        
        
        skillFly.localPosition = new Vector3(-1,3.2f,0);
        MosterFlyAni mosterFlyAni = skillFly.GetComponent<MosterFlyAni>();
        mosterFlyAni.block = skillBlockList[index];
        mosterFlyAni.flyType = MosterFlyAni.MOSTER_FLY_TYPE.BLOCK;
        mosterFlyAni.blockData = newData;
        mosterFlyAni.battleMoster = this;
        mosterFlyAni.speed = 0.15f;
        mosterFlyAni.InitFlySpr(newData.imageName);
        mosterFlyAni.battleMosterData = mosterData;
        int cellX = skillBlockList[index].blockPosition_X;
        int cellY =  skillBlockList[index].blockPosition_Y;  
        Vector2 targetPos = new Vector2(cellX, cellY);
        // The target's grid cell is turned into a board position and shifted by the blocks
        // parent's local y, so the flight lands on the cell.
        targetPos = skillBlockList[index].blockManager.blockEvent.GetPositionOfBlockPosition(targetPos);
        mosterFlyAni.targetPos = new Vector3(targetPos.x,targetPos.y+skillBlockList[index].blockManager.blocksParent.localPosition.y,0);
        // Removing the target ensures that no block is hit twice in one cast.
        skillBlockList.RemoveAt(index);

	}
 }
     //开始第二个技能
     if (mosterData.skillType == BattleMosterData.MOSTERSKILL_TYPE.MUCUS)
    {
      for (int i = 0; i < mosterData.mosterData.skillNumber; i++)
      {
        // Running out of mucus targets ends the throws; with none in flight the skill is over now,
        // else the last landing ends it. The countdown is reset below.
        if (skillBlockList.Count <= 0)
        {
            if (mosterSkillNum == 0)
            {
              mosterSkillOver_ = false;
              MonsterSkillOver();
            }
            break;
	}
        mosterSkillNum++;
        int index = Random.Range(0, skillBlockList.Count);
        BlockAttachmentData blockAttachment = mosterData.GetSkillNewAttachmentData();

	//飞行得到的目标碰撞砖块可以被取消
		Transform skillFly = Instantiate (flyTrans) as Transform;
        skillFly.parent = battleLogic.battlePet.transform;
        skillFly.localScale = new Vector3(1, 1, 1);
        Vector3 sPos = mosterData.GetMosterSkillVec3();

        Vector2 movePos = (Vector2)battleLogic.mainCameras.nowCamera.GetComponent<Camera>().WorldToScreenPoint(sPos);
        movePos = (Vector2)battleLogic.downCamera.ScreenToWorldPoint(movePos);
        movePos = new Vector2(movePos.x - battleLogic.downCamera.transform.position.x, movePos.y - battleLogic.downCamera.transform.position.y); 
        skillFly.localPosition =new Vector3( movePos.x, movePos.y, 0);

        skillFly.localPosition = new Vector3(-1, 2.5f, 0);

        MosterFlyAni mosterFlyAni = skillFly.GetComponent<MosterFlyAni>();
        WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Create_Monster_Mucus");

        mosterFlyAni.block = skillBlockList[index];
        mosterFlyAni.blockAttachmentData = blockAttachment;
        mosterFlyAni.blockAttachmentPrefabs = blockAttachmentPrefabs; 
        mosterFlyAni.flyType = MosterFlyAni.MOSTER_FLY_TYPE.ATTACHMENT;
        mosterFlyAni.battleMoster = this;
        mosterFlyAni.speed = 0.15f;
        // The flight sprite name is built from the mucus attachment's health value.
        mosterFlyAni.InitFlySpr("粘液_" + blockAttachment.healthValue);
        mosterFlyAni.battleMosterData = mosterData;
        int cellX = skillBlockList[index].blockPosition_X;
        int cellY = skillBlockList[index].blockPosition_Y;
        Vector2 targetPos = new Vector2(cellX, cellY);
        targetPos = skillBlockList[index].blockManager.blockEvent.GetPositionOfBlockPosition(targetPos);
        mosterFlyAni.targetPos = new Vector3(targetPos.x, targetPos.y + skillBlockList[index].blockManager.blocksParent.localPosition.y,0);
        skillBlockList.RemoveAt(index);
      }
    }
   

    // Resets the skill countdown after casting.
    mosterData.ReloadSkillMove();
  }
  //添加技能种类
  public List<Block> GetSkillBlock(BattleMosterData.MOSTERSKILL_TYPE type)
  {
    List<Block> skillBlockList = new List<Block>();
    for (int i = BattleLogic.MAP_SIZE_Y, j = 0; j < i-1; j ++)//从上到下 多逻辑中多减了一列 此处进行统一
    {
      for (int k = 0; k < BattleLogic.MAP_SIZE_X; k ++)
      {
        Block block = battleLogic.blockManager.GetBlockOfPos (k, j);
        if(null==block )
        {
          continue;
        }
       	// Tooth and PAKAN need a block with a colour type, no attachment of any kind, and no
       	// colour key.
       	if (type == BattleMosterData.MOSTERSKILL_TYPE.TOOTH || type == BattleMosterData.MOSTERSKILL_TYPE.PAKAN)//类型为牙齿，子弹， 附加技能
        {
		  BlockColorType colorType = BlockColorType.blockCategoryToBlockColorType(block.blockData.category);
          if (colorType == null)//判断改砖块是否能被攻击
          {
            continue;
		  }
          if(null!=block.attachments && block.attachments.Count>0)
          {
            continue;
		  }
          if(block.blockData.isColorKey)
          {
            continue;
		  }
          skillBlockList.Add (block);
        }
        if (type == BattleMosterData.MOSTERSKILL_TYPE.MUCUS)//类型为粘液块 附加技能
        {
          // Mucus skips the listed categories and blocks without a colour type. It may land on
          // blocks that already carry attachments, unless one of them is weed.
          if (block.blockData.category == BlockData.BlockCategory.BlockMarsh||
            block.blockData.category == BlockData.BlockCategory.BlockNone|| 
            block.blockData.category == BlockData.BlockCategory.BlockCannonball||
            block.blockData.category == BlockData.BlockCategory.BlockDevour||
            block.blockData.category == BlockData.BlockCategory.BlockDevour)
          {
            continue;
          }
          BlockColorType colorType = BlockColorType.blockCategoryToBlockColorType(block.blockData.category);
          if (colorType == null)//判断改砖块是否能被攻击
          {
            continue;
		  }
          if (null != block.attachments && block.attachments.Count > 0)
          {
          
            bool isWeed = false;
            for (int i1 = 0; i1 < block.attachments.Count; i1++)
            {
              if (block.attachments[i1].data.category == BlockAttachmentData.AttachmentCategory.BlockWeed)
              { isWeed = true; }
            }

            if (isWeed)
            { continue; }
          }
		  skillBlockList.Add (block);

		}

	 }
 }
		return skillBlockList;
	}
	[HideInInspector]
	public bool haveDieMonster;

	/// <summary>
	/// Starts a new round. It clears the hurt, death and skill flags and the hit count, and lowers
	/// the current monster's skill countdown by one.
	/// </summary>
	public void ResetMosterState()
	{
	  playUnderAttack= false;
	  haveDieMonster= false;
	  canMonsterSkill = false;
	  attackNum = 0;
	  mosterSkillOver_ = false;
	  BattleMosterData monster = GetBattleMoster();
	  if(monster==null)
	  {
	    return;
	  }
	  monster.skillMove--;
  }
  //关卡过度镜头移动（杜撰）
  public void SetCameraMove()
  {
    // Queues a camera step only when the monster list is empty.
    if (mosterList.Count <= 0)
    {
      moveCamera++;
    }
    
  }
  //镜头移动完成
  public void CameraMoveOver()
  {
    BattleMosterData battleMosterData = null;
    if (camerMosterIndex < mosterList.Count)
    {
      if (camerMosterIndex - 1 >0 &&mosterList[camerMosterIndex - 1].mosterSurv == BattleMosterData.MOSTER_TYPE.SURVIVAL)
      {
        camerMosterIndex--;
        MoveCamareOver();
        return;
      }
      battleMosterData = mosterList[camerMosterIndex];
    }
    if (null == battleMosterData)
    {
      MoveCamareOver();
      return;
    }
    // HP bars are only placed for a living monster; a dead one still gets its HP and shield
    // reloaded below.
    if (battleMosterData != null && battleMosterData.mosterSurv == BattleMosterData.MOSTER_TYPE.SURVIVAL)
    {
      battleMosterData.showHPTrans.gameObject.SetActive(true);
      BoxCollider2D box = battleMosterData.mosterTrans.GetComponent<BoxCollider2D>();
      battleMosterData.mosterHeight = box.bounds.size.y * 1.1f;

      Vector3 MosterWorldPos = new Vector3(battleMosterData.mosterTrans.position.x, battleMosterData.mosterTrans.position.y + battleMosterData.mosterHeight, battleMosterData.mosterTrans.position.z);
      UGUI3DTo2D PosConvert = new UGUI3DTo2D();
      Vector3 UIPos = PosConvert.WorldGetUIPos(MosterWorldPos);

      battleMosterData.showHPTrans.transform.position = UIPos;

      // Icons above 2000 show the boss title and are shifted by icon: 2004 by -20, +20; 2006 by
      // -20, +10; 2005 by -20, 0; 2001 by +40, 0; any other by -5, 0.
      if (battleMosterData.mosterData.mosterIcon > 2000)
      {
        MosterHpShow hpshow = battleMosterData.showHPTrans.GetComponent<MosterHpShow>();
        hpshow.BOSSTittle.gameObject.SetActive(true);
        if (battleMosterData.mosterData.mosterIcon == 2004)
        {
          battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x - 20, battleMosterData.showHPTrans.transform.localPosition.y + 20, battleMosterData.showHPTrans.transform.localPosition.z);
        } else if (battleMosterData.mosterData.mosterIcon == 2006)
        {
          battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x - 20, battleMosterData.showHPTrans.transform.localPosition.y + 10, battleMosterData.showHPTrans.transform.localPosition.z);
        } else if (battleMosterData.mosterData.mosterIcon == 2005)
        {
          battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x - 20, battleMosterData.showHPTrans.transform.localPosition.y , battleMosterData.showHPTrans.transform.localPosition.z);
        }
        else if( battleMosterData.mosterData.mosterIcon == 2001)
        {
          battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x + 40, battleMosterData.showHPTrans.transform.localPosition.y , battleMosterData.showHPTrans.transform.localPosition.z);
        }
        else
        {
          battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x - 5, battleMosterData.showHPTrans.transform.localPosition.y , battleMosterData.showHPTrans.transform.localPosition.z);

        }

      }
      else
      {
        // Icon 2 moves 20 to the right; any other non-boss icon moves 5 left and 6 up, and
        // setSpecialMonsterHpPos then lowers icons 100 to 2000 by 15 more.
        if (battleMosterData.mosterData.mosterIcon == 2)
        {
          battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x + 20, battleMosterData.showHPTrans.transform.localPosition.y , battleMosterData.showHPTrans.transform.localPosition.z);

        }
        else
        {
          battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x - 5, battleMosterData.showHPTrans.transform.localPosition.y + 6, battleMosterData.showHPTrans.transform.localPosition.z);
        }
        setSpecialMonsterHpPos(battleMosterData);

      }



      // A bar whose final local y is below 170 is hidden.
      if (battleMosterData.showHPTrans.transform.localPosition.y < 170)
      {
        battleMosterData.showHPTrans.gameObject.SetActive(false);
      }

    }
    battleMosterData.ReloadMosterHP();
    battleMosterData.ReloadMosterShield();
    MoveCamare();
  }

  /// <summary>
  /// Shows and places the first monster's HP bar with the same offsets as CameraMoveOver, then
  /// reloads its HP and shield; an empty list does nothing.
  /// </summary>
  public  void StartGame()
  {
     
		BattleMosterData battleMosterData = null;
    if(mosterList.Count==0)
    {
      return;
    }
    {
        battleMosterData = mosterList[0];

        if (battleMosterData != null && battleMosterData.mosterSurv == BattleMosterData.MOSTER_TYPE.SURVIVAL)
        {
          battleMosterData.showHPTrans.gameObject.SetActive(true);
          BoxCollider2D box = battleMosterData.mosterTrans.GetComponent<BoxCollider2D>();
          battleMosterData.mosterHeight = box.bounds.size.y * 1.1f;

          Vector3 MosterWorldPos = new Vector3(battleMosterData.mosterTrans.position.x, battleMosterData.mosterTrans.position.y + battleMosterData.mosterHeight, battleMosterData.mosterTrans.position.z);
          UGUI3DTo2D PosConvert = new UGUI3DTo2D();
          Vector3 UIPos = PosConvert.WorldGetUIPos(MosterWorldPos);

          if (battleMosterData.mosterData.mosterIcon > 2000)
          {
            MosterHpShow hpshow = battleMosterData.showHPTrans.GetComponent<MosterHpShow>();
            hpshow.BOSSTittle.gameObject.SetActive(true);
            if (battleMosterData.mosterData.mosterIcon == 2004)
            {
              battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x - 20, battleMosterData.showHPTrans.transform.localPosition.y + 20, battleMosterData.showHPTrans.transform.localPosition.z);
            }
            else if (battleMosterData.mosterData.mosterIcon == 2006)
            {
              battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x - 20, battleMosterData.showHPTrans.transform.localPosition.y + 10, battleMosterData.showHPTrans.transform.localPosition.z);
            }
            else if (battleMosterData.mosterData.mosterIcon == 2005)
            {
              battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x - 20, battleMosterData.showHPTrans.transform.localPosition.y, battleMosterData.showHPTrans.transform.localPosition.z);
            }
            else if (battleMosterData.mosterData.mosterIcon == 2001)
            {
              battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x + 40, battleMosterData.showHPTrans.transform.localPosition.y, battleMosterData.showHPTrans.transform.localPosition.z);
            }
            else
            {
              battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x - 5, battleMosterData.showHPTrans.transform.localPosition.y, battleMosterData.showHPTrans.transform.localPosition.z);

            }

          }
          else
          {
            if (battleMosterData.mosterData.mosterIcon == 2)
            {
              battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x + 20, battleMosterData.showHPTrans.transform.localPosition.y, battleMosterData.showHPTrans.transform.localPosition.z);

            }
            else
            {
              battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x - 5, battleMosterData.showHPTrans.transform.localPosition.y + 6, battleMosterData.showHPTrans.transform.localPosition.z);
            }
            setSpecialMonsterHpPos(battleMosterData);
            
          }



          if (battleMosterData.showHPTrans.transform.localPosition.y < 170)
          {
            battleMosterData.showHPTrans.gameObject.SetActive(false);
          }

        }
      battleMosterData.ReloadMosterHP();
      battleMosterData.ReloadMosterShield();
    }
    
	}
  private void setSpecialMonsterHpPos(BattleMosterData battleMosterData)
  {
    // Icons from 100 to 2000 get their HP bar lowered 15 units; any other icon is left as it is.
    if (battleMosterData.mosterData.mosterIcon >= 100 && battleMosterData.mosterData.mosterIcon <= 2000)
    {
      float y = battleMosterData.showHPTrans.transform.localPosition.y - 15;
      battleMosterData.showHPTrans.transform.localPosition = new Vector3(battleMosterData.showHPTrans.transform.localPosition.x, y, battleMosterData.showHPTrans.transform.localPosition.z);
    }
  }
	//游戏胜利
	public void LevelOver()
  {
		battleLogic.mainCameras.WinGame ();
		battleLogic.blockManager.PlayerEventEnable_UI = false;
    battleLogic.petManagerShow.clickShow = false;
    battleLogic.blockManager.DropBlocks();
		if (BlockManager.GetBlockManager ().battleLogic.isCopyLevel) {
			StartCoroutine (Duplicatewin (1f));
		} else {
      StartCoroutine (ShowWin (1f));
		}
	 }
	IEnumerator Duplicatewin(float time)
	{
	  yield return new WaitForSeconds(time);
	  battleLogic.InstanceWin();

  }
	/// <summary>
	/// Polls every 0.1 s until the blocks stop dropping, plays the success music, waits the given
	/// time, then loads the "common/Win" bundle frame by frame and places the win panel in the
	/// battle-over container, raised by half of its height.
	/// </summary>
	IEnumerator ShowWin(float time)
	{

    while (battleLogic.blockManager.DropingBlocks)
    {
      yield return new WaitForSeconds(0.1f);
    }
    WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Music_Mission_Success");

    yield return new WaitForSeconds(time);		

        AssetResources.instance.AddAssetName("common/Win");
        AssetResources.instance.LoadAssetBundleByName("common/Win");

        while (!AssetResources.instance.IsRequestDone("common/Win"))
        {
          yield return 0;
        }
        GameObject winPrefab = AssetResources.instance.GetContentsByMainAssete<GameObject>("common/Win", "common");
        Transform _loadTransform = winPrefab.transform;
           Transform _winTransform = Instantiate (_loadTransform) as Transform;
      _winTransform.parent = battleLogic.battleOverTransformContainer;
      _winTransform.localPosition = new Vector3(0, (battleLogic.battleOverTransformContainer as RectTransform).rect.size.y*0.5f, 0);
      _winTransform.localScale = Vector3.one;

	}
  /// <summary>
  /// Emits 15 smoke particles and plays the delete sound, but only when the "particleSmoke" child
  /// exists.
  /// </summary>
  public void ShowDieSmoke()
  {


    if (dieSmoke != null&&dieSmoke.FindChild("particleSmoke")!=null)
    {
      ParticleSystem _particle = dieSmoke.FindChild("particleSmoke").GetComponent<ParticleSystem>();
      _particle.Emit(15);
      WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Moster_Del");

    }

  }

  /// <summary>
  /// Clears the current monster's skill and hides the "MosterShield" child of its HP display, if
  /// there is one.
  /// </summary>
  public void ClearMonsterSkill()
  {
    BattleMosterData monster = GetBattleMoster();
    if (monster == null)
    {
      return;
    }
    monster.ClearMonsterSkill();

    MosterHpShow mosterHpShow = monster.GetMosterHPShow();
    Transform shieldImg = mosterHpShow.transform.FindChild("MosterShield");
    if (shieldImg != null)
    {
      shieldImg.gameObject.SetActive(false);
    }

  }
}
