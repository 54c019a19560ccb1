/*
 * Asks whether to buy a missing prop and closes itself on either button. accept stores the prop
 * data, slot object and BlockManager, then fills the text and icon. ButtonOnClick handles both
 * buttons the same way: it turns the BlockManager's UI events back on, clears the shared
 * UsePropPrefabs.pendingProps list and destroys the panel. The confirm button first passes the
 * data to check on the slot's UsePropPrefabs. OnDestroy clears the pending list again, so the list
 * is empty however the panel goes away.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro;
public class BuyBroweProp : MonoBehaviour {
    public PropBattleData data;
    public Text text;//物品信息
    public GameObject CloseBtn;//关闭
    public GameObject SureBtn;//确定
    public GameObject Prop;
    public Image image;
    public Sprite sp1;

    public BlockManager manager;
    // Use this for initialization
    void Start() {
        // This is the same bundle name that accept reads the prop icon from.
        WelrotroAssetBundleManager.LoadAssetBunld("PublicTexture");
        if (manager!=null)
        {
            // Player UI events stay off while the panel is open; both buttons turn them back on.
            manager.PlayerEventEnable_UI = false;
        }
    }
	
    /// <summary>
    /// 传过来数据处理
    /// </summary>
    /// <param name="propData"></param>
    public void accept(PropBattleData propData,GameObject slotObject,BlockManager blockManager)
    {
        data = propData;
        Prop = slotObject;
        manager = blockManager;
        //信息
        text.text = "道具不足是否购买？";
        image.sprite = WelrotroSprite.LoadSprite("Props_Icon_" + data.ItemData.Item_ID, "PublicTexture");
    }
    /// <summary>
    /// 按钮监听
    /// </summary>
    /// <param name="obj"></param>
    public void ButtonOnClick(GameObject obj)
    {
        // Buttons are matched by object name, so any clicked object whose name equals a button's
        // name counts as that button.
        if (CloseBtn.name.Equals(obj.name))
        {
            //当前场景还原有交互效果
            if (manager!=null)
            {
                manager.PlayerEventEnable_UI = true;
            }
            //清楚使用的道具
            UsePropPrefabs.pendingProps.Clear();
            //关闭按钮实现的效果
            GameObject.Destroy(this.gameObject);
        }
        if (SureBtn.name.Equals(obj.name))
        {
            //找到道具方法
            UsePropPrefabs slot = Prop.GetComponent<UsePropPrefabs>();
            //调用道具的方法
            slot.check(data);
            //清楚数据
            UsePropPrefabs.pendingProps.Clear();
            //当前消除显示
            if (manager != null)
            {
                manager.PlayerEventEnable_UI = true;
            }
            //确定按生效果
            GameObject.Destroy(this.gameObject);
        }
    }
    public void OnDestroy()
    {
        //清除数据
        UsePropPrefabs.pendingProps.Clear();
    }
}
