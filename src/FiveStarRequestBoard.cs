using System.Collections;
using UnityEngine;
using WelroTro.Data.PlayerData;
using WelroTro;

/// <summary>
/// The board that asks the player to rate the game, for a reward; the server's badge check says
/// whether it is offered.
/// </summary>
public class FiveStarRequestBoard : MonoBehaviour
{
    /// <summary>
    /// fiveStar status from the server's badge check.
    /// </summary>
    public static int fiveStarShow;

    /// <summary>
    /// Opens the board ("fiveStar/FiveStar") after a won level while the server offers it and the
    /// reward is not taken yet.
    /// </summary>
    public static bool WillShowFiveStarRewardBoard(int levelID)
    {
        if (fiveStarShow != 1 || PlayerInfo.instance.playerData.fiveStarRewardStatus != 0)
        {
            return false;
        }
        WelrotroEngineOld.GetInstance().StartCoroutine(LoadBoard());
        return true;
    }

    static IEnumerator LoadBoard()
    {
        AssetResources.instance.AddAssetName("fiveStar/FiveStar");
        while (!AssetResources.instance.IsRequestDone("fiveStar/FiveStar"))
        {
            yield return 0;
        }
        GameObject board = Instantiate(AssetResources.instance.GetContentsByMainAssete<GameObject>("fiveStar/FiveStar", "fiveStar")) as GameObject;
        board.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform, false);
    }

    /// <summary>
    /// Rated: the reward is asked for and the board closes.
    /// </summary>
    public void OnClickRate()
    {
        LinesGameHttpByPhp.GetInstance().ReceiveFiveStarRewardByPHP(null);
        Destroy(gameObject);
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
    }
}
