using System;
using UnityEngine;
using WelroTro.Data.Shop;

/// <summary>
/// Panel to buy an item during the battle.
/// </summary>
public class BuyBattleItem : MonoBehaviour
{
    public delegate void BuyItemCallback(int buyCount, float price);

    public BuyItemCallback BuyCallback;
    public int BuyCount;
    public float BuyPrice;

    public void InitData(string iconFileName, ShopType shopType, SpendType spendType, float price, string description, string name)
    {
        throw new NotImplementedException();
    }
}
