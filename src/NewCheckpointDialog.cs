using System;
using UnityEngine;
using WelroTro.Data.Customs;
using WelroTro.Data.Level;

/// <summary>
/// The stage entry dialog; it is told which level it shows and how the level was entered.
/// </summary>
public class NewCheckpointDialog : MonoBehaviour
{
    public LevelData levelData;
    public CustomsDataList.LEVEL_TYPE levelType;
    public UnityEngine.UI.Text levelNumberText;

    public void Checkpoint(LevelData data, CustomsDataList.LEVEL_TYPE type)
    {
        levelData = data;
        levelType = type;
        levelNumberText.text = data.levelManager.levelID.ToString();
    }

    public void StartGame()
    {
        throw new NotImplementedException();
    }
}
