using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;

/// <summary>
/// The shop panel: the goods of one shop type, asked for again with their purchase limits; a tap on
/// one buys it (ShopDataList.BuyCallBack); closing it calls back.
/// </summary>
public class VipShopMain : MonoBehaviour
{
    public delegate void ShopCloseCallBack();

    public Transform goodsParent;
    private ShopCloseCallBack closeCallBack;
    private ShopType shopType;

    /// <summary>
    /// Opens the panel (GameDialog/VipShopMain) on the named canvas with the goods of this type.
    /// </summary>
    public static void OpenShopPanel(string canvasName, ShopType shopType, ShopCloseCallBack closeCallBack, PropData.PropID propID)
    {
        GameObject panel = Instantiate(Resources.Load("GameDialog/VipShopMain")) as GameObject;
        panel.transform.SetParent(GameObject.Find(canvasName).transform, false);
        VipShopMain shop = panel.GetComponent<VipShopMain>();
        shop.closeCallBack = closeCallBack;
        shop.shopType = shopType;
        ShopDataList.GetInstance().successEventCallBack += shop.Refresh;
        shop.Refresh(null);
    }

    /// <summary>
    /// The goods list, then the purchase records (limits and visibility), then the shown goods.
    /// </summary>
    private void Refresh(ShopData bought)
    {
        NetLoading.GetInstance().ShowLoading();
        LinesGameHttpByPhp.GetInstance().GetShopListByPHP(s => LinesGameHttpByPhp.GetInstance().GetBuyPropRecordByPHP(ShowGoods));
    }

    private void ShowGoods(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (goodsParent == null)
        {
            return;
        }
        for (int i = goodsParent.childCount - 1; i >= 0; i--)
        {
            Transform old = goodsParent.GetChild(i);
            old.SetParent(null);
            Destroy(old.gameObject);
        }
        foreach (ShopData goods in ShopDataList.GetInstance().Shoplist)
        {
            if (goods.Item_Type == shopType && goods.Item_IsShow == 1)
            {
                GameObject item = new GameObject("Goods_" + goods.Item_Id);
                item.transform.SetParent(goodsParent, false);
                item.AddComponent<Text>().text = goods.Item_Name + " " + goods.Item_SpendData.Value;
                item.AddComponent<Button>().onClick.AddListener(() => ShopDataList.GetInstance().BuyCallBack(goods, 1, goods.Item_SpendData.Value, false));
            }
        }
    }

    void OnDestroy()
    {
        ShopDataList.GetInstance().successEventCallBack -= Refresh;
    }

    public void OnClickClose()
    {
        if (closeCallBack != null)
        {
            closeCallBack();
        }
        Destroy(gameObject);
    }
}
