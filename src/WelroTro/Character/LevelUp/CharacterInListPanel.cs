using System;
using UnityEngine;
using WelroTro.Data.CharacterData;

namespace WelroTro.Character.LevelUp
{
    /// <summary>
    /// A character's entry in the character list, placed under parentTransform.
    /// </summary>
    public class CharacterInListPanel : MonoBehaviour
    {
        public Transform parentTransform;

        public void init(CharacterBasicData data, Transform parent)
        {
            throw new NotImplementedException();
        }
    }
}
