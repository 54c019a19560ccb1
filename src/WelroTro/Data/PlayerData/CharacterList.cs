/*
 * Keeps the owned characters in memory, writes them to WelrotroSave as one string and reads them
 * back by field position. A second list holds characters waiting for their arrival popup; showing
 * them all drops each one. isNewChange is set when characters are added or cleared and is never
 * reset here. Clearing the data deletes the saved key, empties the cache and reloads, which leaves
 * only starter character 0 if the basic table has it.
 */
using UnityEngine;
using System.Collections.Generic;
using WelroTro.Data.CharacterData;

namespace WelroTro.Data.PlayerData
{
    /// <summary>
    /// The characters the player owns, saved as "id,level,starLevel,avatarID,isFighting" records
    /// joined by ';'.
    /// </summary>
    public class CharacterList
    {
        /// <summary>
        /// saveData writes under this key, LoadData reads it and ClearData deletes it.
        /// </summary>
        private const string SAVE_KEY = "CHARACTER_LIST_SAVED";

        private List<PlayerCharacterData> list = new List<PlayerCharacterData>();

        /// <summary>
        /// Characters received after login whose arrival has not been shown yet.
        /// </summary>
        private List<PlayerCharacterData> cacheList = new List<PlayerCharacterData>();

        public bool isNewChange;

        /// <summary>
        /// Linear search where the first match wins; null when the id is not owned.
        /// </summary>
        public PlayerCharacterData getOneByID(int id)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].id == id)
                {
                    return list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Adds a character at level 1 with no stars; ids without a visible row in the basic table
        /// are not added.
        /// </summary>
        public void newOne(int id)
        {
            // Duplicates are not checked, so the same id added twice gives two entries, and
            // getOneByID returns the first.
            CharacterBasicData basicData = CharacterBasicList.instance.getOneById(id);
            if (basicData == null)
            {
                return;
            }
            PlayerCharacterData data = new PlayerCharacterData();
            data.id = id;
            data.level = 1;
            data.starLevel = 0;
            data.avatarID = basicData.avatarId;
            list.Add(data);
            isNewChange = true;
        }

        public void ClearCharacterList()
        {
            list.Clear();
            isNewChange = true;
        }

        public void SetCacheCharacterData(PlayerCharacterData data)
        {
            cacheList.Add(data);
        }

        public void RemoveCacheCharacter(int id)
        {
            // Walks backwards so RemoveAt does not skip the next entry; every entry with the id is
            // removed.
            for (int i = cacheList.Count - 1; i >= 0; i--)
            {
                if (cacheList[i].id == id)
                {
                    cacheList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Shows the new-character popup for id; closeCallBack runs when it is closed.
        /// </summary>
        public void ShowNewCharacter(int id, System.Action closeCallBack)
        {
            GameObject board = Object.Instantiate(Resources.Load("GameDialog/CGetRole")) as GameObject;
            board.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform, false);
            // The data comes from the owned list, not cacheList, so an id not yet in the owned
            // list reaches Init as null.
            board.GetComponent<CGetRole>().Init(getOneByID(id));
            if (closeCallBack != null)
            {
                // The listener goes on the first Button found under the popup.
                board.GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(() => closeCallBack());
            }
        }

        /// <summary>
        /// Shows the popups of the cached new characters.
        /// </summary>
        public void ShowCacheCharacterData()
        {
            // Iterates over a copy because RemoveCacheCharacter shrinks cacheList. An id cached
            // twice is removed entirely on the first pass, but the copy still holds it, so its
            // popup shows twice.
            foreach (PlayerCharacterData data in cacheList.ToArray())
            {
                ShowNewCharacter(data.id, null);
                RemoveCacheCharacter(data.id);
            }
        }

        public void saveData(bool immediateSave)
        {
            string saved = string.Empty;
            for (int i = 0; i < list.Count; i++)
            {
                PlayerCharacterData data = list[i];
                if (i > 0)
                {
                    saved += ";";
                }
                // Character 3 at level 5 with 2 stars, avatar 7 and fighting gives "3,5,2,7,1". An
                // empty list saves an empty string, which LoadData treats as nothing saved.
                saved += data.id + "," + data.level + "," + data.starLevel + "," + data.avatarID + "," + (data.isFighting ? 1 : 0);
            }
            WelrotroSave.SetString(SAVE_KEY, saved, immediateSave);
        }

        /// <summary>
        /// Reads the saved list back; with nothing saved the list starts with character 0.
        /// </summary>
        public void LoadData()
        {
            // Cleared first so a reload replaces the list instead of adding to it.
            list.Clear();
            string saved = WelrotroSave.GetString(SAVE_KEY);
            if (saved == null || saved.Equals(string.Empty))
            {
                // Returns without parsing; if the basic table has no row for 0, the list stays
                // empty.
                newOne(0);
                return;
            }
            string[] records = saved.Split(';');
            for (int i = 0; i < records.Length; i++)
            {
                // Each record needs five comma fields; int.Parse throws on a malformed one. Only
                // "1" marks a fighting character.
                string[] fields = records[i].Split(',');
                PlayerCharacterData data = new PlayerCharacterData();
                data.id = int.Parse(fields[0]);
                data.level = int.Parse(fields[1]);
                data.starLevel = int.Parse(fields[2]);
                data.avatarID = int.Parse(fields[3]);
                data.isFighting = fields[4] == "1";
                list.Add(data);
            }
        }

        /// <summary>
        /// The cache is emptied too, so no popup of the cleared account remains.
        /// </summary>
        public void ClearData()
        {
            WelrotroSave.DeleteKey(SAVE_KEY);
            cacheList.Clear();
            LoadData();
        }
    }
}
