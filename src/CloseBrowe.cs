/*
 * Closes a buy panel when the player taps it anywhere except the buy button. Start routes clicks
 * on both the buy button and the panel to DrogButton through EventTriggerListener. accept must run
 * before the first such click: it sets the Manger field that DrogButton uses and hands it to the
 * Destroy component on the parent object.
 */
using UnityEngine;
using System;
using WelroTro.Data.PlayerData;
using UnityEngine.UI;
/// <summary>
/// 碰撞到购买透明面板后该怎么办
/// </summary>
public class CloseBrowe : MonoBehaviour {
    public Transform btnTrans;//购买的button
    public BlockManager Manger; //当前退出后的状态修改
    public BattleLogic battleLogic;
    public Transform managerTrans;//BUy购买的面板
    public Destroy dest;//碰到方块的状态
    public bool clickShow = true;
	// Use this for initialization
	void Start () {
        EventTriggerListener.Get(btnTrans.gameObject).onClick = DrogButton;
        EventTriggerListener.Get(managerTrans.gameObject).onClick = DrogButton;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void accept(BlockManager blockManager)
    {
        Manger = blockManager;
        dest = this.gameObject.transform.parent.GetComponent<Destroy>();
        dest.Appect(Manger);
    }
    /// <summary>
    /// 点击退出默认没购买点击透明区域取消实现的效果
    /// </summary>
    /// <param name="clicked"></param>
    public void DrogButton(GameObject clicked)
    {
        //不显示透明区域的话点击屏幕或区域不会消失
        if (!clickShow)
        {
            // With clickShow false, taps on the panel leave it open.
            return;
        }
        // Clicks on the buy button come through this same handler, so they are filtered out by
        // name and the panel stays open.
        if (clicked.name.Equals(btnTrans.name)) { return; }
        GameObject.Destroy(managerTrans.gameObject);
        Manger.PlayerEventEnable_UI = true;
    }
}
