using System;
using UnityEngine;
using WelroTro.HttpCommand;

namespace WelroTro.Data.PlayerData
{
    public class PlayerInfo
    {
        public static PlayerInfo instance = new PlayerInfo();

        public PlayerData playerData;
        public CharacterList characterList;
        public bool IsLogin;

        public PlayerInfo()
        {
            playerData = new PlayerData();
            playerData.LoadData();
            characterList = new CharacterList();
            characterList.LoadData();
        }

        /// <summary>
        /// Clears the saved player values and characters, for example when another account logs
        /// in on this device. The objects stay the same, only their contents are reset.
        /// </summary>
        public void ClearLocalData()
        {
            playerData.ClearData();
            characterList.ClearData();
        }

        /// <summary>
        /// Sends the results waiting in SynchronousDataManager to the server; the reply brings the
        /// player's values back. isShowLoading is passed false by every caller and is not read.
        /// </summary>
        public void Synchronous(CommandDelegateGameCallBack gameEventCallBack = null, bool isShowLoading = false)
        {
            LinesGameHttpByPhp.GetInstance().SynchronousByPHP(gameEventCallBack, SynchronousDataManager.GetInstance().GetSynchronousData());
        }

        /// <summary>
        /// The character list as saved, before a copy battle.
        /// </summary>
        public void ResetCharacterList()
        {
            characterList.LoadData();
        }

        public void LogOutGame()
        {
            NativeManager.Instance.Logout();
        }

        /// <summary>
        /// The platform has signed the player out: the local player data is cleared, the main
        /// scene's kept objects and the native bridge object go, and the first scene loads again,
        /// which signs in anew.
        /// </summary>
        public void LogOutCallBack()
        {
            IsLogin = false;
            ClearLocalData();
            if (ChangeScene.changeSceneInstance != null)
            {
                for (int i = 0; i < ChangeScene.changeSceneInstance.UnDestoryGameObjects.Length; i++)
                {
                    GameObject.Destroy(ChangeScene.changeSceneInstance.UnDestoryGameObjects[i]);
                }
            }
            ChangeScene.ClearChangeScnene();
            GameObject.Destroy(GameObject.Find("NativeManager"));
            Application.LoadLevelAsync("StartScene");
        }

        public void QuitGame()
        {
            Application.Quit();
        }

        /// <summary>
        /// Seconds left until the next energy point is given.
        /// </summary>
        public long GetNextGiveEnergyTime()
        {
            return playerData.flashRefillTimer - (long)(DateTime.Now - playerData.energyLastGiveTime).TotalSeconds;
        }

        /// <summary>
        /// Credits an item by its id as the server counts them: 11 gold, 12 diamonds, 13 germs,
        /// 14 virus, 16 energy; any other id is a prop the player holds.
        /// </summary>
        public void AddInfoDataByPropID(int propID, int num)
        {
            switch (propID)
            {
                case 11:
                    playerData.addPlayerGolds(num);
                    break;
                case 12:
                    playerData.addPlayerDiamonds(num);
                    break;
                case 13:
                    playerData.addPlayerGerms(num);
                    break;
                case 14:
                    playerData.addPlayerVirus(num);
                    break;
                case 16:
                    playerData.addPlayerRemainEnergy(num, false, 0);
                    break;
                default:
                    PropCkDataList.GetInstance().SetBuyNum(propID, num);
                    break;
            }
        }

        public void AddInfoDataByPropID(int[] propID, int[] num)
        {
            for (int i = 0; i < propID.Length; i++)
            {
                AddInfoDataByPropID(propID[i], num[i]);
            }
        }
    }
}
