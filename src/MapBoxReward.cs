using System;
using UnityEngine;

/// <summary>
/// The star-box reward board of the big map.
/// </summary>
public class MapBoxReward : MonoBehaviour
{
    public void InitWithID(int boxID)
    {
        throw new NotImplementedException();
    }
}
