/*
 * Holds copy-battle state in a lazily created singleton: the current level derived from saved
 * records, a change flag that CopyItem consumes to play an arrival animation once, and extra
 * rewards keyed by copy ID. Entering requests reward data, then either re-shows the cached map
 * object or loads its asset bundle in a coroutine hosted on MainMap_Change, since this class is
 * not a MonoBehaviour. DestroyCopy and ShowOrHideCopyLevel remove the object and release bundle
 * names. Level IDs above 1000 map to copy IDs by subtracting 1000.
 */
using WelroTro.Data.PlayerData;
using WelroTro.Data.Level;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


public class CopyBattleManager
{
	private static CopyBattleManager _instace;
	private GameObject CopyLevel;
	public int LeftSecond = 1;
	/// <summary>
	/// Prop ID of the reset item whose stock CopyBattleMain reads and shows.
	/// </summary>
	public static int ResetItemID = 20;
	public static int CopyBattleOpenLevel = 35;

	/// <summary>
	/// Set by ShowOrHideCopyLevel and read in CopyBattleMain.Start to enter the current level at
	/// once; CopyBattleMain.OnDestroy clears it.
	/// </summary>
	public bool isNextLevel = false;

	private bool _isChange = false;
	private int _curLevel = 0;

	private Dictionary<string, RewardData> extraReward = new Dictionary<string, RewardData> ();

	public static CopyBattleManager GetInstance ()
	{
		if (_instace == null) {
			_instace = new CopyBattleManager ();
		}
		return _instace;
	}

	public int LeftHour {
		get {
			// Whole hours rounded down, plus one, so 7200 seconds gives 3 and 1 second gives 1.
			return LeftSecond / 3600 + 1;
		}
	}

	public bool isChange {
		get {
			return _isChange;
		}
		set {
			_isChange = value;
		}
	}

	public int curLevel {
		get {
			// Each read queries the records again, clamps the result to at least 1001 and raises
			// the change flag when the value grew, except at 1001. Example: last value 1003 and
			// record 1004 give 1004 and set the flag; because the field starts at 0, the first
			// read above 1001 also sets it.
			int lastLevel = _curLevel;
			_curLevel = LevelRecordDataList.GetInstance ().GetCopyPassMaxLevel ();
			if (_curLevel < 1001) {
				_curLevel = 1001;
			} 

			if (_curLevel != 1001) {
				if (_curLevel > lastLevel) {
					_isChange = true;
				}
			}

			return _curLevel;
		}
		set {
			// A value set here is overwritten by the next read.
			_curLevel = value;

		}
	}

	public int LevelIdToCopyID (int levelID)
	{
		// 1007 gives 7; IDs of 1000 or less give -1.
		if (levelID <= 1000) {
			return -1;
		}

		return levelID - 1000;
	}

	public int CopyIdToLevelID (int copyID)
	{
		// 7 gives 1007; values above 1000 are taken as level IDs already and returned unchanged.
		if (copyID <= 1000) {
			return 1000 + copyID;
		}

		return copyID;
	}

	public bool IsOpenCopyBattle ()
	{
		int maxLv = LevelRecordDataList.GetInstance ().GetMaxOpenLevel ();
		// Opens once the highest open level reaches CopyBattleOpenLevel, which is 35 unless
		// changed.
		if (maxLv >= CopyBattleOpenLevel) {
			return true;
		}
		return false;
	}

	public void EnterCopyLevel ()
	{
		NetLoading.GetInstance ().ShowGameLoading ();
		LinesGameHttpByPhp.GetInstance ().CopyBattleRewardByPHP (EnterCopyLevelCallBack);
	}

	/// <summary>
	/// The callback runs whether the request succeeded or not; an already loaded map is just shown
	/// again, and the loading screen closed.
	/// </summary>
	private void EnterCopyLevelCallBack (bool isSuccess)
	{
		// Unity compares a destroyed object as equal to null, so after DestroyCopy or a hide a
		// fresh load takes place.
		if (CopyLevel != null) {
			CopyLevel.SetActive (true);
			NetLoading.GetInstance ().EndGameLoading ();
			return;
		}
		MainMap_Change.changeInstance.StartCoroutine (LoadAsset ());
	}

	IEnumerator LoadAsset ()
	{
		string copyBattleAssetName = "copyBattle/CopyBattlePrefabs";
		AssetResources.instance.AddAssetName (copyBattleAssetName);
		AssetResources.instance.LoadAssetBundleByName (copyBattleAssetName);
		// Polls once per frame until the bundle request is done.
		while (!AssetResources.instance.IsRequestDone (copyBattleAssetName)) {
			
			yield return 0;
		}

		GameObject copyBattlePrefab = AssetResources.instance.GetContentsByAssetBundle<GameObject> (copyBattleAssetName, "CopyBattle");

		CopyLevel = GameObject.Instantiate (copyBattlePrefab) as GameObject;

		// The map parent is found by name; the instance is parented under it and its local
		// transform reset.
		Transform mapChange = GameObject.Find ("Map_Change").transform;
		if (mapChange != null) {
			CopyLevel.transform.SetParent (mapChange);
		}


		CopyLevel.transform.localScale = Vector3.one;
		CopyLevel.transform.localPosition = Vector3.zero;
		CopyLevel.transform.localEulerAngles = Vector3.zero;

		MainMap_Change.changeInstance.SetMapHide ();
		MainMap_Change.changeInstance.playerInfo.VisibleInfoShow ();
		
		// Waits one frame before closing the loading screen.
		yield return null;
		NetLoading.GetInstance ().EndGameLoading ();
	}

	public void DestroyCopy ()
	{
		if (CopyLevel != null) {
			GameObject.Destroy (CopyLevel.gameObject);
		}

		// Releases this bundle's name along with the win, lose and battle-scene bundle names.
		RemoveAsset ();
		MainMap_Change.changeInstance.SetMapShow ();
	}

	public void RemoveCopyAsset ()
	{
		AssetResources.instance.RemoveUseAsseteName ("copyBattle/CopyBattlePrefabs");
	}

	public void RemoveAsset ()
	{
		RemoveCopyAsset ();
		AssetResources.instance.RemoveUseAsseteName ("common/DuplicateWinPrefabs");
		AssetResources.instance.RemoveUseAsseteName ("common/DuplicateLosePrefabs");
		AssetResources.instance.RemoveUseAsseteName ("common/BattleScene");
	}

	public void ShowOrHideCopyLevel (bool show, bool isNext = false)
	{
		// Stored on both paths; hiding destroys the object and releases only the copy-battle
		// bundle, and leaves the map's visibility unchanged.
		isNextLevel = isNext;
		if (show) {
			EnterCopyLevel ();
		} else {
			if (CopyLevel != null) {
				GameObject.Destroy (CopyLevel.gameObject);
			}

			RemoveCopyAsset ();
		}
	}


	#region  额外奖励
	public void AddExtraReward (string key, RewardData data)
	{
		Debug.Log ("========================="+key+"  "+data.PropID+"   "+data.PropNum);
		// Inserts or overwrites, so the last value for a key wins; keys are copy IDs as strings,
		// in the form CopyItem.SetReward builds them.
		if (!extraReward.ContainsKey (key)) {
			extraReward.Add (key, data);
		} else {
			extraReward [key] = data;
		}
	}

	public RewardData GetExtraReward (string key)
	{
		// Returns null when no reward is stored for the key.
		if (extraReward.ContainsKey (key)) {
			return extraReward [key];
		}
		
		return null;
		
	}
	#endregion
}

public class RewardData
{
	public int PropID;
	public int PropNum;

	public RewardData (int PropID, int PropNum)
	{
		this.PropID = PropID;
		this.PropNum = PropNum;
	}

	public RewardData ()
	{
	}
}
