/*
 * Runs per-frame housekeeping: every fps frames it saves player data and the character list, and
 * about once a minute or on resume from pause it sends a server check outside battle. While the
 * connection flag is down, it also requests the server address and spawns a re-login dialog on
 * success. updateFPS runs before the saves each frame, so the modulo divisor is never zero.
 */
using UnityEngine;

public class GameDataDriver : MonoBehaviour
{
	/// <summary>
	/// Frames counted since start; the save steps fire whenever it is a multiple of fps, including
	/// frame 0.
	/// </summary>
	private int frame = 0;
	private int fps = 0;

	void OnApplicationPause (bool pauseStatus)
	{
		if (!pauseStatus) {
			SendCheckMessage ();
		}
	}
	
	float curDelayTime = 0f;
	void Update ()
	{
        updateFPS();
        playerDataAutoSave();
        playerCharacterAutoSave();
		curDelayTime += Time.deltaTime;
		// The timer is reset only inside SendCheckMessage outside battle, so during battle it
		// stays above 60 and the call returns early each frame.
		if(curDelayTime > 60)
			SendCheckMessage ();	
		frame++;
	}
	
	public void SendCheckMessage ()
	{
		if (LinesDefine.GameState == (int)LinesState.BattleScene) {
			return;
		}
		UnityEngine.Debug.Log ("NoBattleSceneNoBattleSceneNoBattleSceneNoBattleSceneNoBattleSceneNoBattleSceneNoBattleScene");
		curDelayTime = 0f;
		LinesGameHttpByPhp.GetInstance ().CheckServelMessage (null);

		// Only when offline is the server address fetched again, with NetConnneted handling the
		// result.
		if (!LinesDefine.IsConnnet) {
			LinesGameHttpByPhp.GetInstance ().GetGameServerAddressByPHP (NetConnneted);
		}
	}

	private void NetConnneted (bool isSuc)
	{
		if (isSuc) {
			UnityEngine.Debug.Log ("无网到有网状态");

			GameObject reLoginTipPrefab = Resources.Load ("GameDialog/ReLoginTip") as GameObject;
			GameObject reLoginTip = GameObject.Instantiate (reLoginTipPrefab) as GameObject;
			reLoginTip.transform.localScale = Vector3.one;
			reLoginTip.transform.localPosition = Vector3.zero;
			reLoginTip.transform.localEulerAngles = Vector3.zero;
		}
	}

    private void updateFPS()
    {
        // fps starts at 0 and gets the default 60 here before any modulo. On frames that are a
        // multiple of fps it is re-read from targetFrameRate; for example, 30 makes the saves run
        // every 30 frames.
        if (fps <= 0)
            fps = 60;
        if (frame % fps != 0)
            return;
        fps = Application.targetFrameRate;
        if (fps <= 0)
            fps = 60;
    }

    private void playerDataAutoSave()
    {
        if (frame % fps != 0)
            return;
        WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.saveData(false);
    }

    private void playerCharacterAutoSave()
    {
        if (frame % fps != 0)
            return;
        WelroTro.Data.PlayerData.PlayerInfo.instance.characterList.saveData(false);
    }

    private void OnApplicationQuit()
    {
    }

}
