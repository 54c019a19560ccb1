using System;
using UnityEngine;

public class LoadPetIconOverCallBack : MonoBehaviour
{
    public void ChoseAssetsBundle(string assetName)
    {
        throw new NotImplementedException();
    }
}
