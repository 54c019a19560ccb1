using System;
using UnityEngine;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;

/// <summary>
/// The shop panel.
/// </summary>
public class VipShopMain : MonoBehaviour
{
    public delegate void ShopCloseCallBack();

    public static void OpenShopPanel(string canvasName, ShopType shopType, ShopCloseCallBack closeCallBack, PropData.PropID propID)
    {
        throw new NotImplementedException();
    }
}
