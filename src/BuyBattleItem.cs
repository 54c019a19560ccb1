using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.Shop;

/// <summary>
/// Panel to buy an item during the battle: what it is and what it costs; buying calls back with
/// the count and the price, closing gives the board back.
/// </summary>
public class BuyBattleItem : MonoBehaviour
{
    public delegate void BuyItemCallback(int buyCount, float price);

    public BuyItemCallback BuyCallback;
    public int BuyCount = 1;
    public float BuyPrice;
    public Image icon;
    public Text nameText;
    public Text descriptionText;
    public Text priceText;

    public void InitData(string iconFileName, ShopType shopType, SpendType spendType, float price, string description, string name)
    {
        icon.sprite = WelrotroSprite.LoadSprite(iconFileName, "PublicTexture");
        nameText.text = name;
        descriptionText.text = description;
        BuyPrice = price * BuyCount;
        priceText.text = BuyPrice + (spendType == SpendType.Type_Diamond ? " 钻石" : " 金币");
    }

    public void OnClickBuy()
    {
        BuyCallback(BuyCount, BuyPrice);
        Destroy(gameObject);
    }

    public void OnClickClose()
    {
        BlockManager.GetBlockManager().PlayerEventEnable_UI = true;
        Destroy(gameObject);
    }
}
