using System;
using System.Collections.Generic;
using UnityEngine;
using WelroTro.Data.PlayerData;

/// <summary>
/// A battle prop slot; my holds the props chosen for use.
/// </summary>
public class UsePropPrefabs : MonoBehaviour
{
    public static List<PropBattleData> my = new List<PropBattleData>();

    public void check(PropBattleData data)
    {
        throw new NotImplementedException();
    }
}
