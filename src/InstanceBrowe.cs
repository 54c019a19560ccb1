using System;
using UnityEngine;
using WelroTro.Data.PlayerData;

/// <summary>
/// The item use flow of the battle: gives a dragged item back or spends it.
/// </summary>
public class InstanceBrowe : MonoBehaviour
{
    public void BackAppect(PropData data, bool sucess)
    {
        throw new NotImplementedException();
    }
}
