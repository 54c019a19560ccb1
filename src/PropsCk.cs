using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.Level;
using WelroTro.Data.PlayerData;

/// <summary>
/// A pre-battle item slot of the entry dialog. A slot not open yet (ItemPosOpen) shows the tip of
/// when the slots open; an open one takes the level's pre-battle item unless a slot holds it
/// already, or asks to buy it when none is held.
/// </summary>
public class PropsCk : MonoBehaviour
{
    public int slot;
    public UsePropPrefabs usePropPrefabs;
    public XinxiTCK tipPrefab;
    public BuyBroweProp buyPrefab;

    public void OnClickSlot()
    {
        new PropAppearData().LoadData("ItemPosOpen");
        if (PlayerInfo.instance.playerData.maxLevel < ((PropApearData)PropAppearData.arrlist[slot - 1]).OpenNumber)
        {
            GetComponent<Button>().interactable = false;
            XinxiTCK tip = Instantiate(tipPrefab) as XinxiTCK;
            tip.transform.SetParent(transform.parent, false);
            tip.xinxi(this);
            return;
        }
        int levelID = WelroTro.Data.Customs.CustomsDataList.GetInstance().levelData.levelManager.levelID;
        PropBattleData data = new PropBattleData();
        data.ItemData = PropDataList.GetInstance().GetPropdata(int.Parse(LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(levelID).battlePreItem));
        if (BattlePreDataManager.Instance.GetBattlePreList().Exists(pre => pre.ItemId == data.ItemData.Item_ID))
        {
            return;
        }
        if (PropCkDataList.GetInstance().GetBuyNumber(data.ItemData.Item_ID) > 0)
        {
            usePropPrefabs.check(data);
            return;
        }
        UsePropPrefabs.pendingProps.Add(data);
        BuyBroweProp prompt = Instantiate(buyPrefab) as BuyBroweProp;
        prompt.transform.SetParent(transform.parent, false);
        prompt.accept(data, usePropPrefabs.gameObject, null);
    }

    /// <summary>
    /// The tip is closed: the slot can be tapped again.
    /// </summary>
    public void OnTipClosed()
    {
        GetComponent<Button>().interactable = true;
    }
}
