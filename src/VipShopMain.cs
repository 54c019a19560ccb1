using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;

/// <summary>
/// The shop panel: the goods of one shop type; closing it calls back.
/// </summary>
public class VipShopMain : MonoBehaviour
{
    public delegate void ShopCloseCallBack();

    public Transform goodsParent;
    private ShopCloseCallBack closeCallBack;

    /// <summary>
    /// Opens the panel (GameDialog/VipShopMain) on the named canvas with the goods of this type.
    /// </summary>
    public static void OpenShopPanel(string canvasName, ShopType shopType, ShopCloseCallBack closeCallBack, PropData.PropID propID)
    {
        GameObject panel = Instantiate(Resources.Load("GameDialog/VipShopMain")) as GameObject;
        panel.transform.SetParent(GameObject.Find(canvasName).transform, false);
        VipShopMain shop = panel.GetComponent<VipShopMain>();
        shop.closeCallBack = closeCallBack;
        foreach (ShopData goods in ShopDataList.GetInstance().Shoplist)
        {
            if (goods.Item_Type == shopType)
            {
                GameObject item = new GameObject("Goods_" + goods.Item_Id);
                item.transform.SetParent(shop.goodsParent, false);
                item.AddComponent<Text>().text = goods.Item_Name;
            }
        }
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
