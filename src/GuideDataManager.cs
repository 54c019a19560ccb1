/*
 * Keeps the player's single main-guide progress value, the int form of MainGuideStep, in a lazily
 * created singleton. The singleton loads the value from local save, then repairs it against the
 * highest open level and character 0's level. Parallel static tables map steps to level numbers,
 * story levels, attack-prepare levels and new-function prefabs. Gameplay code moves progress
 * forward through CompleteGuideStep, JumpGuideStep and CheckGuideWithCompleteMaxLevel; each move
 * sends an analytics event, reports the step to SynchronousDataManager and saves it locally.
 * Server data arrives through SetGuideData, which may replace the local step and then run the same
 * repair.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using WelroTro.Data.PlayerData;
using WelroTro;
using WelroTro.Data;

public class GuideDataManager 
{
	public bool isInGuide;
	
	/// <summary>
	/// Current main-guide progress as the int of a MainGuideStep; 0 is the default, and a negative
	/// value makes CheckMainGuideStep leave it unchanged.
	/// </summary>
	private int mainGuideStep;
	
	public enum GuideType
	{
		MainGuide,//主引导
		Max
	}
	
	
	//主引导流程
	public enum MainGuideStep
	{
		StoryMother,
		ClickMapLevel1,
		EnterMapLevel1,
		PlayedGuideLevel1,
		OpenLevel3,
		StoryHamsters,
		PlayedGuideLevel3,
		OpenLevel4,
		UnlockFunctionCharacter,
		ClickFunctionCharacter,
		ClickCharacterID0,
		ClickCharacterDetailUpID0,
		ClickCharacterLevelUpID0,
		ClickLevelUpSureID0,
		ClickLevelUpBackID0,
		ClickCharactercloseID0,
		ClickCharacterBackMap,
		EnterMapLevel4,
		PlayedGuideLevel4,
		OpenLevel5,
		StoryXiaoyu,
		GetCharacterID1,
		OpenLevel7,
		UnlockItemID2,
		BuyBeforeBattleItemID2,
		EnterMapLevel7,
		PlayedGuideItemID2,
		OpenLevel11,
		UnlockFunctionSign,
		ClickFunctionSign,
		ClickSignButton,
		OpenLevel15,
		StoryBinqi,
		GetCharacterID3,
		EnterMapLevel18,
		PlayedGuideItemID3,
		OpenLevel20,
		StoryDog,
		OpenLevel21,
		UnlockFunctionTask,
		ClickFunctionTask,
		StoryTask,
		OpenLevel23,
		EnterMapLevel23,
		PlayedGuideItemID4,
		OpenLevel25,
		StoryWanwei,
		GetCharacterID2,
		OpenLevel28,
		EnterMapLevel28,
		PlayedGuideItemID1,
		OpenLevel31,
		UnlockFunctionManekiNeko,
		ClickFunctionManekiNeko,
		StoryManekiNeko,
		OpenLevel33,
		EnterMapLevel33,
		PlayedGuideItemID5,
		OpenLevel36,
		ClickMapLevel36,
		PlayedGuideItemID7,
		OpenLevel40,
		StoryMonkey,
		OpenLevel41,
		UnlockFunctionCopyLevel,
		ClickFunctionCopyLevel,
		StoryCopyLevel, // 完成引导副本关卡
		ClickCopyLevel,
		StoryCopyLevel2, // 完成首次副本关卡
		OpenLevel45,
		EnterMapLevel45,
		PlayedGuideItemID6,
		OpenLevel60,
		StoryCat,
		OpenLevel80,
		StoryParrot,
		OpenLevel100,
		StoryCrocodile,
		OpenLevel120,
		StoryElephant,
		Max
	}
	
	//修正之前的引导数据 从原先的判断能否通关主引导中镜头拉近的判断，转变为通关主引导后回到地图拉近镜头，当时的序号和当前新的主引导流程中确定的序号不一致，需要修正
	private static MainGuideStep[] fixGuideStepOld = new MainGuideStep[]
	{
		MainGuideStep.GetCharacterID1,// 21
		MainGuideStep.GetCharacterID2,// 47
		MainGuideStep.GetCharacterID3,//33
		MainGuideStep.UnlockFunctionCharacter,//8
		MainGuideStep.UnlockFunctionSign,//28
		MainGuideStep.UnlockFunctionTask,//39
		MainGuideStep.ClickFunctionTask,//40
		MainGuideStep.StoryTask,//41
		MainGuideStep.UnlockFunctionManekiNeko,//52
		MainGuideStep.ClickFunctionManekiNeko,//53
		MainGuideStep.StoryManekiNeko,//54
		MainGuideStep.UnlockFunctionCopyLevel,//64
		
		MainGuideStep.ClickCharacterID0,
		MainGuideStep.ClickCharacterLevelUpID0,
		MainGuideStep.ClickSignButton,
		MainGuideStep.StoryTask,
		MainGuideStep.StoryManekiNeko,
		MainGuideStep.StoryCopyLevel,
		MainGuideStep.ClickCopyLevel,
		MainGuideStep.StoryCopyLevel2,
	};
	//修正之前的引导数据 从原先的判断能否通关主引导中镜头拉近的判断，转变为通关主引导后回到地图拉近镜头，当时的序号和当前新的主引导流程中确定的序号不一致，需要修正
	private static MainGuideStep[] fixGuideStepNew = new MainGuideStep[]
	{
		MainGuideStep.StoryXiaoyu,
		MainGuideStep.StoryWanwei,
		MainGuideStep.StoryBinqi,
		
		MainGuideStep.ClickFunctionCharacter,
		MainGuideStep.ClickFunctionSign,
		MainGuideStep.OpenLevel23,
		MainGuideStep.OpenLevel23,
		MainGuideStep.OpenLevel23,
		MainGuideStep.OpenLevel33,
		MainGuideStep.OpenLevel33,
		MainGuideStep.OpenLevel33,
		MainGuideStep.ClickFunctionCopyLevel,
		MainGuideStep.ClickFunctionCharacter,
		
		MainGuideStep.ClickFunctionCharacter,
		MainGuideStep.OpenLevel15,
		MainGuideStep.OpenLevel23,
		MainGuideStep.OpenLevel33,
		MainGuideStep.OpenLevel45,
		MainGuideStep.OpenLevel45,
		MainGuideStep.OpenLevel45,
	};
	
	/// <summary>
	/// Paired by index with OpenLevelStepLevels: step i can be passed once the highest open level
	/// reaches entry i there, e.g. OpenLevel23 needs level 23.
	/// </summary>
	private static MainGuideStep[] OpenLevelSteps = new MainGuideStep[]
	{
		MainGuideStep.OpenLevel3,
		MainGuideStep.OpenLevel4,
		MainGuideStep.OpenLevel5,
		MainGuideStep.OpenLevel7,
		MainGuideStep.OpenLevel11,
		MainGuideStep.OpenLevel15,
		MainGuideStep.OpenLevel20,
		MainGuideStep.OpenLevel21,
		MainGuideStep.OpenLevel23,
		MainGuideStep.OpenLevel25,
		MainGuideStep.OpenLevel28,
		MainGuideStep.OpenLevel31,
		MainGuideStep.OpenLevel33,
		MainGuideStep.OpenLevel36,
		MainGuideStep.OpenLevel40,
		MainGuideStep.OpenLevel41,
		MainGuideStep.OpenLevel45,
		MainGuideStep.OpenLevel60,
		MainGuideStep.OpenLevel80,
		MainGuideStep.OpenLevel100,
		MainGuideStep.OpenLevel120,
	};
	private static int[] OpenLevelStepLevels = new int[]
	{
		3,
		4,
		5,
		7,
		11,
		15,
		20,
		21,
		23,
		25,
		28,
		31,
		33,
		36,
		40,
		41,
		45,
		60,
		80,
		100,
		120,
	};
	
	/// <summary>
	/// Parallel with hasStoryLevelGuideStep and with attackPrepareStep; CheckNeedOpenAttackPrepare uses
	/// the index in attackPrepareStep to pick a level from this array. Keep all three the same length
	/// and order.
	/// </summary>
	private static int[] hasStoryLevelID = new int[]
	{
		3,
		5,
		15,
		20,
		25,
		40,
		60,
		80,
		100,
		120,
	};
	/// <summary>
	/// Paired by index with hasStoryLevelID. CheckStoryWithPassLevel walks both from the end, so
	/// entries must rise together in level and in step order.
	/// </summary>
	private static MainGuideStep[] hasStoryLevelGuideStep = new MainGuideStep[]
	{
		MainGuideStep.StoryHamsters,
		MainGuideStep.StoryXiaoyu,
		MainGuideStep.StoryBinqi,
		MainGuideStep.StoryDog,
		MainGuideStep.StoryWanwei,
		MainGuideStep.StoryMonkey,
		MainGuideStep.StoryCat,
		MainGuideStep.StoryParrot,
		MainGuideStep.StoryCrocodile,
		MainGuideStep.StoryElephant,
	};
	/// <summary>
	/// When the step at index i has just been completed, the attack-prepare view opens for
	/// hasStoryLevelID[i]; e.g. completing GetCharacterID3 opens it for level 15.
	/// </summary>
	private static MainGuideStep[] attackPrepareStep = new MainGuideStep[]
	{
		MainGuideStep.StoryHamsters,
		MainGuideStep.GetCharacterID1,
		MainGuideStep.GetCharacterID3,
		MainGuideStep.StoryDog,
		MainGuideStep.GetCharacterID2,
		MainGuideStep.StoryMonkey,
		MainGuideStep.StoryCat,
		MainGuideStep.StoryParrot,
		MainGuideStep.StoryCrocodile,
		MainGuideStep.StoryElephant,	
	};
	/// <summary>
	/// Levels 1, 3 and 4 map by index to the PlayedGuideLevel step that is completed when that
	/// level is cleared as the highest one.
	/// </summary>
	private static int[] completePlayedGuideLevel = new int[]
	{
		1,
		3,
		4,
	};
	private static MainGuideStep[] completePlayedGuideLevelStep = new MainGuideStep[]
	{
		MainGuideStep.PlayedGuideLevel1,
		MainGuideStep.PlayedGuideLevel3,
		MainGuideStep.PlayedGuideLevel4,
	};
	/// <summary>
	/// Same numbers as OpenLevelStepLevels, paired with openlevelStep;
	/// CheckGuideWithCompleteMaxLevel completes step i when the cleared level is one below entry i.
	/// </summary>
	private static int[] openLevelGuide = new int[]
	{
		3,
		4,
		5,
		7,
		11,
		15,
		20,
		21,
		23,
		25,
		28,
		31,
		33,
		36,
		40,
		41,
		45,
		60,
		80,
		100,
		120,
	};
	private static MainGuideStep[] openlevelStep = new MainGuideStep[]
	{
		MainGuideStep.OpenLevel3,
		MainGuideStep.OpenLevel4,
		MainGuideStep.OpenLevel5,
		MainGuideStep.OpenLevel7,
		MainGuideStep.OpenLevel11,
		MainGuideStep.OpenLevel15,
		MainGuideStep.OpenLevel20,
		MainGuideStep.OpenLevel21,
		MainGuideStep.OpenLevel23,
		MainGuideStep.OpenLevel25,
		MainGuideStep.OpenLevel28,
		MainGuideStep.OpenLevel31,
		MainGuideStep.OpenLevel33,
		MainGuideStep.OpenLevel36,
		MainGuideStep.OpenLevel40,
		MainGuideStep.OpenLevel41,
		MainGuideStep.OpenLevel45,
		MainGuideStep.OpenLevel60,
		MainGuideStep.OpenLevel80,
		MainGuideStep.OpenLevel100,
		MainGuideStep.OpenLevel120,
	};
	
	//选关界面显示右侧文字的步骤
	private static MainGuideStep[] newFunctionStep = new MainGuideStep[]
	{
		MainGuideStep.UnlockFunctionCharacter,
		MainGuideStep.UnlockFunctionSign,
		MainGuideStep.UnlockFunctionTask,
		MainGuideStep.UnlockFunctionManekiNeko,
		MainGuideStep.UnlockFunctionCopyLevel,
	};
	
	/// <summary>
	/// Paired by index with newFunctionStep; CheckShowNewFunctionPanel compares two of these paths
	/// as literal strings, so a renamed path here must also change there.
	/// </summary>
	private static string[] newFunctionPrefabname = new string[]
	{
		"Prefabs/Guide/NewFunctionCharacter",
		"Prefabs/Guide/NewFunctionSign",
		"Prefabs/Guide/NewFunctionTask",
		"Prefabs/Guide/NewFunctionMonekiNeko",
		"Prefabs/Guide/NewFunctionCopyLevel",
	};
	
	
	private static GuideDataManager _instance = null;
	/// <summary>
	/// The first access loads the saved step and repairs it, which reads LevelRecordDataList and
	/// PlayerInfo at that moment; later accesses return the same object.
	/// </summary>
	public static GuideDataManager instance  
	{  
		get  
		{
			if(_instance == null)
			{
				_instance = new GuideDataManager();
				_instance.ReadGuideDataFromLocal();
				_instance.CheckGuideStep();
			}
			return _instance;
		}  
	}
	
	/// <summary>
	/// True only when the step is 0, which is StoryMother and the value ClearSaveGuideData resets
	/// to.
	/// </summary>
	public bool ISDefaultGuideData()
	{
		if(mainGuideStep == 0)
		{
			return true;
		}
		return false;
	}
	
	public void ClearSaveGuideData()
	{
		mainGuideStep = 0;
		// An empty saved string is what ReadGuideDataFromLocal treats as no data, so a later read
		// keeps the current step.
		WelrotroSave.SetString("GUIDE_DATA_SAVED", string.Empty, true);
	}
	
	/// <summary>
	/// 保存本地引导数据
	/// </summary>
	public void SaveGuideDataToLocal()
	{
		// Saved as a plain decimal number with no separator.
		string curSaveString = string.Empty+mainGuideStep;
		WelrotroSave.SetString("GUIDE_DATA_SAVED", curSaveString, true);
	}
	
	/// <summary>
	/// 读取本地引导数据
	/// </summary>
	public void ReadGuideDataFromLocal()
	{
		string curSaveString = WelrotroSave.GetString("GUIDE_DATA_SAVED");
		if(curSaveString == null || curSaveString == string.Empty)
		{
			return;
		}
		
		// Only the first ';'-separated field is used; SaveGuideDataToLocal writes no ';', so
		// split[0] is the whole number. int.Parse throws on non-numeric text.
		string[] split = curSaveString.Split(';');
		mainGuideStep = int.Parse(split[0]);
	}
	
	/// <summary>
	/// With resultState 1 the local step mostly wins: it resets to 0 when only level 1 is open and
	/// the step is past PlayedGuideLevel1, takes the server step only when it is 0, and otherwise
	/// stays. Any other resultState always takes the server step.
	/// </summary>
	public void SetGuideData(int mainGuideStep_,int resultState)
	{
		if(resultState == 1)
		{
			// 如果玩家之前通关数是1关 
			if(LevelRecordDataList.GetInstance().GetMaxOpenLevel()==1
				&& mainGuideStep > 3)
			{
				mainGuideStep = 0;
			}
			// 没有通关过引导关卡
			else if(mainGuideStep == 0)
			{
				// 使用服务器上引导数据
				SetGuideDataWithSynchronous(mainGuideStep_);
			}
			
			// Saved in every branch, including when nothing changed.
			SaveGuideDataToLocal();
			
			return;
		}
		SetGuideDataWithSynchronous(mainGuideStep_);
	}
	
	/// <summary>
	/// Only a changed step is repaired by CheckGuideStep and then pushed to GuideViewManager, so
	/// the view gets the repaired value, which can differ from mainGuideStep_.
	/// </summary>
	public void SetGuideDataWithSynchronous(int mainGuideStep_)
	{
		int oldGuideStep = mainGuideStep;
		mainGuideStep = mainGuideStep_;
		// 进行了引导跳转 
		if(oldGuideStep != mainGuideStep)
		{
			CheckGuideStep();
			
			GuideViewManager.CheckGuideStepStatic(GuideDataManager.GuideType.MainGuide, mainGuideStep);
			
		}
		
		SaveGuideDataToLocal();
	}
	
	/// <summary>
	/// A one-element list pairing the MainGuide type number with the current step.
	/// </summary>
	public System.Collections.ArrayList GetHttpGuideData()
	{
		System.Collections.ArrayList httpSendData = new System.Collections.ArrayList();
		httpSendData.Add(new HttpGuideData((int)GuideType.MainGuide,mainGuideStep));
		return httpSendData;
	}
	
	
	public void CheckGuideStep()
	{
		CheckMainGuideStep();
	}
	
	/// <summary>
	/// Repairs the step in a fixed order; each stage sees the result of the one before, and
	/// CheckStoryWithPassLevel runs last, so it can move the step again after the earlier clamps.
	/// </summary>
	public void CheckMainGuideStep()
	{
		if(mainGuideStep < 0)
		{
			return;
		}
		
		// Steps below PlayedGuideLevel1 (StoryMother, ClickMapLevel1, EnterMapLevel1) restart from
		// StoryMother.
		if(mainGuideStep < 3)
		{
			mainGuideStep = 0;
		}
		
		// Maps a saved value found in fixGuideStepOld to the entry at the same index in
		// fixGuideStepNew. The loop does not stop on a match, but no target value appears in the
		// old list, so a step moves at most once; the repeated StoryTask and StoryManekiNeko
		// entries map to the same targets either way.
		for(int i = 0 ; i < fixGuideStepOld.Length; i++)
		{
			if(mainGuideStep == (int)fixGuideStepOld[i])
			{
				mainGuideStep = (int)fixGuideStepNew[i];
			}
		}
		
		// With only level 1 open, anything past PlayedGuideLevel1 goes back to StoryMother.
		if(LevelRecordDataList.GetInstance().GetMaxOpenLevel() == 1 && mainGuideStep > 3)
		{
			mainGuideStep = 0;
		}
		
		
		CheckOpenLevelGuide();
		
		// With fewer than 4 levels open, the step is held at OpenLevel4 at most.
		if(LevelRecordDataList.GetInstance().GetMaxOpenLevel() < 4 && mainGuideStep > (int)MainGuideStep.OpenLevel4)
		{
			mainGuideStep = (int)MainGuideStep.OpenLevel4;
		}
		
		// Character 0's level ties the upgrade tutorial to the step: at level 1 the step cannot
		// pass ClickFunctionCharacter, and after any upgrade the steps up to ClickCharacterBackMap
		// jump to EnterMapLevel4. Without character 0 this stage is skipped.
		PlayerCharacterData playerCharacter = PlayerInfo.instance.characterList.getOneByID(0);
		
		if(playerCharacter != null)
		{
			if(playerCharacter.level == 1)
			{
				if(mainGuideStep >= (int)MainGuideStep.ClickFunctionCharacter)
				{
					mainGuideStep = (int)MainGuideStep.ClickFunctionCharacter;
				}
			}
			else
			{
				if(mainGuideStep <= (int)MainGuideStep.ClickCharacterBackMap)
				{
					mainGuideStep = (int)MainGuideStep.EnterMapLevel4;
				}
			}
		}
		
		CheckStoryWithPassLevel();
	}
	
	/// <summary>
	/// Advances exactly one step when the current step is an OpenLevel step whose level is already
	/// open, e.g. OpenLevel3 with level 3 open becomes StoryHamsters; it returns on the first
	/// match, so it never chains through several OpenLevel steps.
	/// </summary>
	public void CheckOpenLevelGuide()
	{
		int maxPassLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
		for(int i = 0 ;  i < OpenLevelSteps.Length ; i++)
		{
			if(mainGuideStep == (int)OpenLevelSteps[i] && maxPassLevel >= OpenLevelStepLevels[i])
			{
				mainGuideStep++;
				return;
			}
		}
	}
	
	
	/// <summary>
	/// 当完成指定引导页面后调用这个函数
	/// </summary>
	public int CompleteGuideStep(GuideType type,int step)
	{
		if(type == GuideType.MainGuide)
		{
			// Only the current step can be completed, so completions must come in enum order; any
			// other step is logged and returns -1 with nothing changed.
			if(mainGuideStep != step)
			{
				Debuger.LogWarning("mainGuideStep != step  mainGuideStep = "+mainGuideStep+"   step = "+step);
				return -1;
			}
			
			int curLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
			// Character 0 is expected to exist here, because its level and star level are read for
			// the analytics event.
			PlayerCharacterData marukoData = PlayerInfo.instance.characterList.getOneByID(0);
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("level",curLevel);
			dict.Add("marukoLevel",marukoData.level);
			dict.Add("marukoStar",marukoData.starLevel);
			TalkingDataGA.OnEvent("Guide"+step,dict);
			
			mainGuideStep ++;
			// Step 2 is EnterMapLevel1, reached by completing ClickMapLevel1.
			if(mainGuideStep == 2)
			{
				// 玩完第一关之后 不允许玩家马上去对战界面
				TestMapMove mapMove = ChangeScene.GetMapMove();
				if(mapMove != null)
				{
					mapMove.MoveEnableByOther = false;
				}
			}
			// Gets the new step; CheckNeedOpenAttackPrepare subtracts one to test the step just
			// completed.
			CheckNeedOpenAttackPrepare(type,mainGuideStep);
			
			SynchronousDataManager.GetInstance().AddPassGuideData((int)type,mainGuideStep);
			
			//每次通关任意一个引导步骤就立马保存本地数据
			SaveGuideDataToLocal();
			// CheckMainGuideStep does not run here, so the plain increment is what gets synced and
			// saved.
			return mainGuideStep;
		}
		
		return -1;
	}
	
	/// <summary>
	/// Moves straight to step, passing over any steps in between; a step behind the current one is
	/// refused with -1, while the current step itself is accepted and applied again. Unlike
	/// CompleteGuideStep, it also tells GuideViewManager.instance about the new step.
	/// </summary>
	public int JumpGuideStep(GuideType type,int step)
	{
		if(type == GuideType.MainGuide)
		{
			if(mainGuideStep > step)
			{
				Debuger.LogWarning("mainGuideStep > step  mainGuideStep = "+mainGuideStep+"   step = "+step);
				return -1;
			}
			
			int curLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
			PlayerCharacterData marukoData = PlayerInfo.instance.characterList.getOneByID(0);
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("level",curLevel);
			dict.Add("marukoLevel",marukoData.level);
			dict.Add("marukoStar",marukoData.starLevel);
			TalkingDataGA.OnEvent("Guide"+step,dict);
			
			mainGuideStep = step;
			if(mainGuideStep == 2)
			{
				// 玩完第一关之后 不允许玩家马上去对战界面
				TestMapMove mapMove = ChangeScene.GetMapMove();
				if(mapMove != null)
				{
					mapMove.MoveEnableByOther = false;
				}
			}
			// Tests the step just before the target, not the step that was left; e.g. a jump to
			// OpenLevel7 tests GetCharacterID1 and opens the attack-prepare view for level 5.
			CheckNeedOpenAttackPrepare(type,mainGuideStep);
			
			GuideViewManager.instance.CheckGuideStep(type,mainGuideStep);
			
			SynchronousDataManager.GetInstance().AddPassGuideData((int)type,mainGuideStep);
			
			//每次通关任意一个引导步骤就立马保存本地数据
			SaveGuideDataToLocal();
			return mainGuideStep;
		}
		
		return -1;
	}
	
	
	/// <summary>
	/// 在适当时候开启引导
	/// </summary>
	public bool StartGuideStep(GuideType type)
	{
		// Only MainGuide can start; no guide state changes here.
		if(type != GuideType.MainGuide)
		{
			Debuger.LogWarning("wrong guide type to start");
			return false;
		}
		
		return true;
	}
	
	public int GetGuideStep(GuideType type)
	{
		if(type == GuideType.MainGuide)
		{
			return mainGuideStep;
		}
		
		return -1;
	}
	
	
	/// <summary>
	/// 是否应该执行 引导当前传入的关卡需要打印在剩余步数下插入固定怪
	/// </summary>
	public bool IsGuideGetCharacterLevel(int levelID)
	{
		// A fixed set of levels, independent of the current guide step.
		if(levelID == 4 || levelID == 9 || levelID == 14)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 出制作对战楼前 是否需要表演剧情
	/// </summary>
	public bool hasStoryBeforeAttackPrepare(int levelID)
	{
		// True only when levelID is a story level and the step sits exactly on that level's story
		// step, e.g. level 3 with StoryHamsters; the view is then told about the step.
		bool result = false;
		for(int i = 0 ; i < hasStoryLevelID.Length ; i++)
		{
			if(levelID == hasStoryLevelID[i])
			{
				if(mainGuideStep == (int)hasStoryLevelGuideStep[i])
				{
					result = true;
				}
			}
		}
		
		if(result)
		{
			GuideViewManager.CheckGuideStepStatic(GuideDataManager.GuideType.MainGuide, mainGuideStep);
		}
		
		return result;
	}
	
	
	
	/// <summary>
	/// 检查剧情总的引导数据如何是否与玩家已通关的关卡数据匹配
	/// </summary>
	public void CheckStoryWithPassLevel()
	{
		// Walks story levels from highest to lowest. A story level below the highest open level
		// whose story is not yet passed moves the step just past that story and stops. A story
		// level above it pulls a step at or beyond its story back to one before it, and the walk
		// goes on; an equal level changes nothing. E.g. highest open level 10 with step
		// StoryBinqi: level 15 pulls it back to OpenLevel15, levels 5 and 3 are already passed,
		// and it ends on OpenLevel15.
		int maxPassLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
		for(int i = hasStoryLevelID.Length-1 ; i >= 0  ; i--)
		{
			if(maxPassLevel > hasStoryLevelID[i])
			{
				if(mainGuideStep <= (int)hasStoryLevelGuideStep[i])
				{
					mainGuideStep = (int)hasStoryLevelGuideStep[i]+1;
					return;
				}
			}
			if(maxPassLevel < hasStoryLevelID[i])
			{
				if(mainGuideStep >= (int)hasStoryLevelGuideStep[i])
				{
					mainGuideStep = (int)hasStoryLevelGuideStep[i]-1;
				}
			}
		}
	}
	
	// 检查是否需要出制作对战楼
	private void CheckNeedOpenAttackPrepare(GuideType guideType,int step)
	{
		if(guideType == GuideType.MainGuide)
		{
			// step holds the value after the completed one, so stepping back one finds the step
			// that was completed; the loop returns on the first match, so at most one view opens.
			step --;
			for(int i = 0 ; i < attackPrepareStep.Length ; i++)
			{
				if(step == (int)attackPrepareStep[i])
				{
					MainMap_Change.changeInstance.AttackPrepare(hasStoryLevelID[i]);
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// 除了点击进入下一关 还有可能在wrapper继续游戏中通关最大关卡，
	/// 都会最早会调用这个地方
	/// </summary>
	/// <param name="level">Level.</param>
	public void CheckGuideWithCompleteMaxLevel(int level)
	{
		// The loops run in this order so one clear can finish two steps: clearing level 3
		// completes PlayedGuideLevel3, leaving the step on OpenLevel4, then the second loop
		// completes OpenLevel4 because 3 is one below 4. A call whose step is not current does
		// nothing.
		for(int i = 0 ; i < completePlayedGuideLevel.Length ; i++)
		{
			if(level == completePlayedGuideLevel[i])
			{
				CompleteGuideStep(GuideType.MainGuide, (int)completePlayedGuideLevelStep[i]);
				break;
			}
		}
		
		for(int i = 0 ; i < openLevelGuide.Length ; i++)
		{
			if(level == openLevelGuide[i]-1)
			{
				CompleteGuideStep(GuideType.MainGuide, (int)openlevelStep[i]);
				break;
			}
		}
		
		MainMapCell mainMapCell = ChangeScene.GetMainMapCell();
		if(mainMapCell != null)
		{
			// Plays the unlock animation for the next level whenever the map cell exists, whether
			// or not a step moved.
			mainMapCell.AddUnLockAnimation(level+1);
		}
	}
	
	//检查在选关界面是否需要弹出新功能解锁
	public bool CheckShowNewFunctionPanel(Transform parentTransform,NewFunctionPanel.GuidePanelClickSure callBack, int passLevel)
	{
		// index stays -1 unless the current step is one of the UnlockFunction steps; in that case
		// no panel is shown and false is returned.
		int index = -1;
		for(int i = 0 ; i < newFunctionStep.Length ; i++)
		{
			if(mainGuideStep == (int)newFunctionStep[i])
			{
				index = i;
			}
		}
		
		if(index == -1)
		{
			return false;
		}
		
		string prefabname = newFunctionPrefabname[index];
		
		// These three completions must run in this order, because each succeeds only when its step
		// is current; together they move the step from UnlockFunctionTask to OpenLevel23.
		if(prefabname == "Prefabs/Guide/NewFunctionTask")
		{
			// 过关务流程获得新功能但不打印文字描述 因此此处直接过了没有显示新功能解锁的引导
			instance.CompleteGuideStep(GuideType.MainGuide,(int)MainGuideStep.UnlockFunctionTask);
			instance.CompleteGuideStep(GuideType.MainGuide,(int)MainGuideStep.ClickFunctionTask);
			instance.CompleteGuideStep(GuideType.MainGuide,(int)MainGuideStep.StoryTask);
			return false;
		}
		// Same three-step pass for ManekiNeko, ending on OpenLevel33.
		if(prefabname == "Prefabs/Guide/NewFunctionMonekiNeko")
		{
			// 过关务流程获得新功能但不打印文字描述 因此此处直接过了没有显示新功能解锁的引导
			instance.CompleteGuideStep(GuideType.MainGuide,(int)MainGuideStep.UnlockFunctionManekiNeko);
			instance.CompleteGuideStep(GuideType.MainGuide,(int)MainGuideStep.ClickFunctionManekiNeko);
			instance.CompleteGuideStep(GuideType.MainGuide,(int)MainGuideStep.StoryManekiNeko);
			
			return false;
		}
		
		// For the character, sign and copy-level steps, the panel is created under parentTransform
		// with its local transform reset, and callBack is handed to its NewFunctionPanel; the step
		// is not advanced here.
		GameObject panelPrefab = Resources.Load(prefabname) as GameObject;
		GameObject panel = GameObject.Instantiate(panelPrefab) as GameObject;
		Transform panelTransform = panel.transform;
		panelTransform.SetParent(parentTransform);
		panelTransform.localPosition = Vector3.zero;
		panelTransform.localEulerAngles = Vector3.zero;
		panelTransform.localScale = Vector3.one;
		panelTransform.GetComponent<NewFunctionPanel>().clickSureCallBack = callBack;
		return true;
	}
	
	/// <summary>
	/// Maps the three GetCharacter steps to character IDs 1, 2 and 3; any other step or guide type
	/// gives -1.
	/// </summary>
	public int GetGuideNewCharacter(GuideType type,int step)
	{
		if(type == GuideType.MainGuide && step == (int)MainGuideStep.GetCharacterID1)
		{
			return 1;
		}
		if(type == GuideType.MainGuide && step == (int)MainGuideStep.GetCharacterID2)
		{
			return 2;
		}
		if(type == GuideType.MainGuide && step == (int)MainGuideStep.GetCharacterID3)
		{
			return 3;
		}
		return -1;
	}
	
	/// <summary>
	/// For each of the three IDs on its own, once progress is past its GetCharacter step and the
	/// character is missing locally, it is requested from the server and also added to the local
	/// list at once, so several may be granted in one call.
	/// </summary>
	public void CheckGuideCharacterIsGet()
	{
		int guideStep = instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);
		if(guideStep > (int)MainGuideStep.GetCharacterID1 && PlayerInfo.instance.characterList.getOneByID(1) == null)
		{
			LinesGameHttpByPhp.GetInstance().GetGuideRoleByPHP(null ,1);
			PlayerInfo.instance.characterList.newOne(1);
		}
		
		if(guideStep > (int)MainGuideStep.GetCharacterID2 && PlayerInfo.instance.characterList.getOneByID(2) == null)
		{
			LinesGameHttpByPhp.GetInstance().GetGuideRoleByPHP(null ,2);
			PlayerInfo.instance.characterList.newOne(2);
		}
		
		if(guideStep > (int)MainGuideStep.GetCharacterID3 && PlayerInfo.instance.characterList.getOneByID(3) == null)
		{
			LinesGameHttpByPhp.GetInstance().GetGuideRoleByPHP(null ,3);
			PlayerInfo.instance.characterList.newOne(3);
		}
	}
}
