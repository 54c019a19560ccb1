using System;
using UnityEngine;
using WelroTro.Data.CharacterData;

namespace WelroTro.Character.LevelUp
{
    /// <summary>
    /// Level-up board of one character; it also holds the character's entry in the list.
    /// </summary>
    public class CharacterLevelUpBoard : MonoBehaviour
    {
        public CharacterInListPanel characterInListPanel;

        public void init(CharacterAllData data)
        {
            throw new NotImplementedException();
        }

        public void playGrowUpAnimation()
        {
            throw new NotImplementedException();
        }
    }
}
