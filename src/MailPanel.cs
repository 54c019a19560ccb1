/*
 * Mail window with a system tab and a friend tab. OpenMailPanel instantiates it under
 * PlayerInfoUICanvas and picks the starting tab. Start caches the grids, tab buttons and red dots,
 * then requests that tab's list. Each server callback rebuilds the grid from MailDataList. Opening
 * a system mail loads a reader panel from an asset bundle and then asks the server to mark the
 * mail opened. Friend rows and the bulk buttons send their own requests, and after each successful
 * reply the tab's red dot is recomputed from the local lists.
 */
using WelroTro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 邮件界面
/// </summary>
public class MailPanel : MonoBehaviour
{
    public enum MailType
    {
        Type_System,
        Type_Friend
    }

    public GameObject SystemGridPanel;
    /// <summary>
    /// Static counters read only in ReadTagsInit to seed the two tab red dots when the panel
    /// starts; nothing in this class writes them.
    /// </summary>
    static public int SystemMailRedTag=0;
    private UIGridPanel SystemGrid;
    
    public GameObject FriderGridPanel;
    private UIGridPanel FriendGrid;
    static public int FriendMailRedTag = 0;
    /// <summary>
    /// Tab buttons found in children at Start. Index 0 is wired as the system tab and index 1 as
    /// the friend tab, which matches the MailType values cast in InitPanel.
    /// </summary>
    private ShopTypeBtn[] TopBtns;
    private GameObject bigMap;
    /// <summary>
    /// Grid panel now on screen; each layout rebuild hides it before switching, so only one tab's
    /// grid stays active.
    /// </summary>
    private GameObject curGrid;
    public GameObject NoMail;
    private ReadTag[] redTags;
    public MailType curMailType;
    /// <summary>
    /// Most recently opened reader panel. The open and claim callbacks act on it, so it is assigned
    /// before their requests are sent.
    /// </summary>
    private GameObject curMailOpenPanel;

    //当前操作的邮件项
    private MailItem curMailItem;
    private FriendMailItem curFriendMailItem;
    //=================================输入接口=========================================

    static public void OpenMailPanel(MailType type)
    {

        RectTransform promptTrans = GameObject.Find("PlayerInfoUICanvas").GetComponent<RectTransform>();
        GameObject prefab = Resources.Load("Prefabs/Mail/MailPanel") as GameObject;
        GameObject panel = GameObject.Instantiate(prefab) as GameObject;
        panel.transform.SetParent(promptTrans.transform);
        panel.transform.localScale = new Vector3(1, 1, 1);
        panel.transform.localPosition = Vector3.zero;
        RectTransform rc = panel.transform as RectTransform;
        rc.sizeDelta = (panel.transform as RectTransform).sizeDelta;
        // Set right after Instantiate and before this object's Start runs, so InitPanel in Start
        // sees the requested tab.
        panel.GetComponent<MailPanel>().curMailType = type;
    }

    //=================================接口定义=========================================

    private void Start()
    {
 
        SystemGrid = SystemGridPanel.GetComponentInChildren<UIGridPanel>();
        // Both grids start hidden; the layout method for whichever list arrives shows its own
        // grid.
        SystemGridPanel.SetActive(false);
        FriendGrid = FriderGridPanel.GetComponentInChildren<UIGridPanel>();
        FriderGridPanel.SetActive(false);
        TopBtns= GetComponentsInChildren<ShopTypeBtn>();
        redTags= GetComponentsInChildren<ReadTag>();
        // Must run after redTags is filled on the line above.
        ReadTagsInit();
        bigMap = GameObject.Find("DaDiTu 1");
        // The big map stays hidden while the panel is open; BackMapsences shows it again.
        if (bigMap != null)
        {
            bigMap.SetActive(false);
        }
        InitPanel();
        //页签按钮点击
        Button btn = null;
        ShopTypeBtn item = TopBtns[0];
        btn = item.GetComponent<Button>();
        // Clicking a tab always refetches that list from the server, and the reply rebuilds the
        // grid. Tracking events are sent on each click.
        btn.onClick.AddListener(delegate()
        {
            SelectTopButton(0, false);
            NetLoading.GetInstance().ShowLoading();
            LinesGameHttpByPhp.GetInstance().GetMailListByPHP(InitSystemData);
            TalkDataManager.getInstance().EventWithLevel("ClickSystemMail");
        });
        item = TopBtns[1];
        btn = item.GetComponent<Button>();
        btn.onClick.AddListener(delegate()
        {
            SelectTopButton(1,false);
            NetLoading.GetInstance().ShowLoading();
            LinesGameHttpByPhp.GetInstance().GetFriendMailListByPHP(InitFirendData);
            TalkDataManager.getInstance().EventWithLevel("ClickFriendMail");
        });
        // Escape closes the panel; OnDestroy pops the same delegate so the handler does not
        // outlive the panel.
        KeyManager.GetInstance().PushEscapeDelegate(BackMapsences);
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ShowMail, 0);
    }

    private void OnDestroy()
    {
        
        // Releases the panel's asset name on teardown and removes the escape handler pushed in
        // Start.
        AssetResources.instance.RemoveUseAsseteName("common/MailPanel");
        KeyManager.GetInstance().PopEscapeDelegate(BackMapsences);
    }

    /// <summary>
    /// 初始化面板
    /// </summary>
    public void InitPanel()
    {
        if (curMailType == MailType.Type_System)
        {
            LinesGameHttpByPhp.GetInstance().GetMailListByPHP(InitSystemData);

        }
        else if (curMailType == MailType.Type_Friend)
        {
            LinesGameHttpByPhp.GetInstance().GetFriendMailListByPHP(InitFirendData);

        }
        // isInit true marks the selected tab without playing the click sound.
        SelectTopButton((int)curMailType,true);
        NetLoading.GetInstance().ShowLoading();
    }

    //=================================系统邮件=========================================

    /// <summary>
    /// 初始化系统邮件面板
    /// </summary>
    public void InitSystemData(bool isSuccess)
    {
        // isSuccess is not checked; the grid is rebuilt from whatever MailDataList currently
        // holds.
        NetLoading.GetInstance().EndLoading();
        InitSystemUILayout();
    }

    /// <summary>
    /// 初始化系统邮件面板UI
    /// </summary>
    public void InitSystemUILayout()
    {
        if (curGrid!=null)
        {
            curGrid.SetActive(false);
        }
        curGrid = SystemGridPanel;
        curGrid.SetActive(true);
        SystemGrid.CleanElement(true);
        //数量
        foreach (MailData mail in MailDataList.GetInstance().Maillist)
        {
            // mailItem is declared inside the loop, so each click listener captures its own row
            // rather than the last one.
            Transform trans = SystemGrid.AddElementHeight(true);
            MailItem mailItem = trans.GetComponent<MailItem>();
            mailItem.InitItemData(mail);
            //弹出邮件
            mailItem.btn.onClick.AddListener(delegate()
            {
               
                PopOpenSystemPanel(mailItem);
            }); 
        }
        // The empty-list placeholder appears only when the list has no mails.
        if (MailDataList.GetInstance().Maillist.Count > 0)
        {
            NoMail.SetActive(false);
        }
        else 
        {
            NoMail.SetActive(true);
        }
    }
    /// <summary>
    /// 弹开系统邮件界面
    /// </summary>
    public void PopOpenSystemPanel(MailItem item)
    {

        // Normal and NormalOpen mails use the plain reader. Every other state, State_Add for
        // example, uses the attachment reader with a claim button.
        if (item.data.Item_MailStatus == MailData.MailState.State_Normal || item.data.Item_MailStatus == MailData.MailState.State_NormalOpen)
        {
            StartCoroutine(LoadMailNormalOpenPanel("common/MailNormalOpenPanel", "MailNormalOpenPanel", item));
            NetLoading.GetInstance().ShowLoading();
        }
        else 
        {
            StartCoroutine(LoadMailAttachmentOpenPanel("common/MailAttachmentOpenPanel", "MailAttachmentOpenPanel", item));
            NetLoading.GetInstance().ShowLoading();
        }
        // Runs right away, before the reader panel has finished loading.
        item.ItemOpen();
    }

    //邮件普通面板
    IEnumerator LoadMailNormalOpenPanel(string assetName, string prefabName, MailItem item)
    {
        AssetResources.instance.LoadAssetBundleByName(assetName);
        // Polls once per frame until the bundle request reports done, then ends the loading shown
        // by PopOpenSystemPanel.
        while (!AssetResources.instance.IsRequestDone(assetName))
        {
            yield return 0;
        }
        NetLoading.GetInstance().EndLoading();
        GameObject prefab = AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, prefabName);
        RectTransform promptTrans = GameObject.Find("PlayerInfoUICanvas").GetComponent<RectTransform>();

        GameObject panel = GameObject.Instantiate(prefab) as GameObject;
        panel.transform.SetParent(promptTrans.transform);
        panel.transform.localScale = new Vector3(1, 1, 1);
        panel.transform.localPosition = new Vector3(0, 0, 0);

        curMailOpenPanel = panel;
        // rc is the canvas's RectTransform, so this resets the canvas's anchored position, not the
        // new panel's.
        RectTransform rc = promptTrans.transform as RectTransform;
        rc.anchoredPosition = Vector2.zero;
        MailNormalOpenPanel normalmail = curMailOpenPanel.GetComponent<MailNormalOpenPanel>();
        // If the prefab lacks the component, no open request is sent and loading stays ended.
        if (normalmail != null)
        {
            normalmail.InitData(item.data);
            NetLoading.GetInstance().ShowLoading();
            // The open request goes out only after the panel exists, because
            // PopNormalOpenSystemCallBack reads curMailOpenPanel.
            LinesGameHttpByPhp.GetInstance().OpenMailByPHP(PopNormalOpenSystemCallBack, item.data.Item_ID);
        }
    }

    //邮件附件面板
    IEnumerator LoadMailAttachmentOpenPanel(string assetName, string prefabName, MailItem item)
    {
        AssetResources.instance.LoadAssetBundleByName(assetName);
        while (!AssetResources.instance.IsRequestDone(assetName))
        {
            yield return 0;
        }
        NetLoading.GetInstance().EndLoading();
        GameObject prefab = AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, prefabName);
        RectTransform promptTrans = GameObject.Find("PlayerInfoUICanvas").GetComponent<RectTransform>();

        GameObject panel = GameObject.Instantiate(prefab) as GameObject;
        panel.transform.SetParent(promptTrans.transform);
        panel.transform.localScale = new Vector3(1, 1, 1);
        panel.transform.localPosition = new Vector3(0, 0, 0);

        curMailOpenPanel = panel;

        RectTransform rc = promptTrans.transform as RectTransform;
        rc.anchoredPosition = Vector2.zero;
        MailAttachmentsOpenPanel attachmail = curMailOpenPanel.GetComponent<MailAttachmentsOpenPanel>();

        // The claim listener captures item, so GetAttachFinish receives the row that opened this
        // reader.
        attachmail.GetAttachBtn.onClick.AddListener(delegate()
        {
            GetAttachFinish(item);
        });
        attachmail.InitData(item.data);
        NetLoading.GetInstance().ShowLoading();
        // Sent only after curMailOpenPanel is set, since PopAttachOpenSystemCallBack reads it.
        LinesGameHttpByPhp.GetInstance().OpenMailByPHP(PopAttachOpenSystemCallBack, item.data.Item_ID);
    }

    /// <summary>
    /// On success this resets the open reader, triggers the mail check, and then recomputes the
    /// system red dot from the current list.
    /// </summary>
    public void PopNormalOpenSystemCallBack(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            MailNormalOpenPanel normalmail = curMailOpenPanel.GetComponent<MailNormalOpenPanel>();
            normalmail.ResetData();
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
            SystemMailReadTagsEvent();
        }
    }

    public void PopAttachOpenSystemCallBack(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            MailAttachmentsOpenPanel attachmail = curMailOpenPanel.GetComponent<MailAttachmentsOpenPanel>();
            attachmail.ResetData();
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
            SystemMailReadTagsEvent();
        }
    }

    //领取附件
    public void GetAttachFinish(MailItem item)
    {
        // No loading indicator is shown for the claim; the row is stored for the callback.
        curMailItem = item; 
        LinesGameHttpByPhp.GetInstance().GetMailAttachByPHP(GetAttachFinishCallBack,item.data.Item_ID);
    }

    public void GetAttachFinishCallBack(bool isSuccess)
    {
        if (isSuccess)
        {
            // Destroy is deferred to the end of the frame, and curMailItem keeps its reference, so
            // its data can still be read on the next lines.
            Destroy(curMailOpenPanel);
            Destroy(curMailItem.gameObject);
            // Credits the attachment's prop ID and count to the local player data.
            WelroTro.Data.PlayerData.PlayerInfo.instance.AddInfoDataByPropID(curMailItem.data.Item_PropID, curMailItem.data.Item_PropCount);
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("领取成功", "PlayerInfoUICanvas");
        }

    }
    //页签按钮点击，修改状态
    public void SelectTopButton(int index,bool isInit)
    {
        // Programmatic selection from InitPanel passes true and stays silent; only user clicks
        // play the sound.
        if (!isInit)
        {
            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
        }
        // Exactly one tab ends up selected, and every other tab is set to the normal state.
        for (int i = 0; i < TopBtns.Length; i++)
        {
            if (i == index)
            {
                TopBtns[i].SelectState();
            }
            else
            {
                TopBtns[i].NormalState();
            }

        }
    }

    //一键提取所有邮件
    public void OnyKeyAllMail()
    {
        // With an empty list no request is sent and no loading is shown.
        if (MailDataList.GetInstance().Maillist.Count > 0)
        {
            NetLoading.GetInstance().ShowLoading();
            LinesGameHttpByPhp.GetInstance().GetAllMailAttachAndDeleteByPHP(OnyKeyAllMailFinishCallBack);
            TalkDataManager.getInstance().EventWithLevel("OnyKeyGetAllSystemMail");
        }

    }

    public void OnyKeyAllMailFinishCallBack(bool isSuccess)
    {
        // Rebuilds the grid before the success check, so the list is redrawn even when the request
        // fails.
        InitSystemUILayout();
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("领取成功", "PlayerInfoUICanvas");
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
            SystemMailReadTagsEvent();
        }

    }
    //一键删除所有邮件
    public void OnyKeyDeleteAllMail()
    {
        if (MailDataList.GetInstance().Maillist.Count > 0)
        {
            NetLoading.GetInstance().ShowLoading();
            LinesGameHttpByPhp.GetInstance().GetAllMailDeleteByPHP(DeleteAllMailFinishCallBack);
            TalkDataManager.getInstance().EventWithLevel("OnyKeyDeleteAllSystemMail");
        }

    }

    public void DeleteAllMailFinishCallBack(bool isSuccess)
    {
        // As with the claim-all reply, the grid is redrawn whatever the result, and the prompt and
        // red-dot update follow only on success.
        InitSystemUILayout();
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("清理成功", "PlayerInfoUICanvas");
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
            SystemMailReadTagsEvent();
        }

    }


    //=================================好友邮件=========================================

    /// <summary>
    /// 初始化好友邮件面板
    /// </summary>
    public void InitFirendData(bool isSuccess)
    {
        // As with system mail, the friend grid is rebuilt from MailDataList whatever the result.
        NetLoading.GetInstance().EndLoading();
        InitFriendUILayout();
    }

    /// <summary>
    /// 初始化好友邮件面板UI
    /// </summary>
    public void InitFriendUILayout()
    {

        if (curGrid != null)
        {
            curGrid.SetActive(false);
        }
        curGrid = FriderGridPanel;
        curGrid.SetActive(true);
        FriendGrid.CleanElement(true);
        //数量
        foreach (FriendMailData friendMail in MailDataList.GetInstance().FriendMaillist)
        {
            // Each row's three buttons capture that row's own friendMailItem, which is declared
            // per iteration.
            Transform trans = FriendGrid.AddElementHeight(true);
            FriendMailItem friendMailItem = trans.GetComponent<FriendMailItem>();
            friendMailItem.InitItemData(friendMail);
            //忽略
            friendMailItem.IgnoreBtn.onClick.AddListener(delegate()
            {
                IgnoreCallBack(friendMailItem);
            });
            //接受
            friendMailItem.GetBtn.onClick.AddListener(delegate()
            {
                GetCallBack(friendMailItem);
            });
            //同意
            friendMailItem.AgreeBtn.onClick.AddListener(delegate()
            {
                AgreeCallBack(friendMailItem);
            });
        }
        if (MailDataList.GetInstance().FriendMaillist.Count > 0)
        {
            NoMail.SetActive(false);
        }
        else
        {
            NoMail.SetActive(true);
        }
    }

    //一键忽略好友邮件
    public void AllIgnoreCallBack()
    {
        if (MailDataList.GetInstance().FriendMaillist.Count > 0)
        {
            NetLoading.GetInstance().ShowLoading();
            // This is the same request as a single ignore, with 0 passed in place of a mail id.
            LinesGameHttpByPhp.GetInstance().IgnoreFriendMailByPHP(AllIgnoreFinish, 0);
            TalkDataManager.getInstance().EventWithLevel("OnyKeyIgnoreAllFriendMail");
        }

    }

    public void AllIgnoreFinish(bool isSuccess)
    {
        // The grid is redrawn whatever the result; the prompt, mail check and red dot follow only
        // on success.
        InitFriendUILayout();
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("全部忽略成功", "PlayerInfoUICanvas");
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
            FriendMailReadTagsEvent();
        }

    }

    //一键接受所有好友邮件
    public void AllGetCallBack()
    {
        if (MailDataList.GetInstance().FriendMaillist.Count > 0)
        {
            NetLoading.GetInstance().ShowLoading();
            LinesGameHttpByPhp.GetInstance().AllReceiveFriendMailByPHP(AllGetFinish);
            TalkDataManager.getInstance().EventWithLevel("OnyKeyGetAllFriendMail");
        }

    }

    /// <summary>
    /// Private like the single-row finishers, because it is only passed as a callback.
    /// </summary>
    private void AllGetFinish(bool isSuccess)
    {
        InitFriendUILayout();
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("全部接受成功", "PlayerInfoUICanvas");
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
            FriendMailReadTagsEvent();
        }

    }



    /// <summary>
    /// 列表项忽略
    /// </summary>
    public void IgnoreCallBack(FriendMailItem item)
    {
        Debug.Log("IgnoreCallBack");
        curFriendMailItem = item;
        NetLoading.GetInstance().ShowLoading();
        // The loading indicator shown here is ended in IgnoreFinish.
        LinesGameHttpByPhp.GetInstance().IgnoreFriendMailByPHP(IgnoreFinish, item.data.Item_ID);
    }

    private void IgnoreFinish(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("忽略成功", "PlayerInfoUICanvas");
            // The data is removed from the local list so that FriendMailReadTagsEvent sees the new
            // count without a refetch.
            MailDataList.GetInstance().FriendMaillist.Remove(curFriendMailItem.data);
            Destroy(curFriendMailItem.gameObject);
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
            FriendMailReadTagsEvent();
        }
    }
    /// <summary>
    /// 列表项同意
    /// </summary>
    public void AgreeCallBack(FriendMailItem item)
    {
        Debug.Log("AgreeCallBack");
        curFriendMailItem = item;
        NetLoading.GetInstance().ShowLoading();
        LinesGameHttpByPhp.GetInstance().AgreeFriendMailByPHP(AgreeFinish, item.data.Item_ID);
    }
    /// <summary>
    /// Unlike ignore and receive, a successful agree shows no prompt.
    /// </summary>
    private void AgreeFinish(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            MailDataList.GetInstance().FriendMaillist.Remove(curFriendMailItem.data);
            Destroy(curFriendMailItem.gameObject);
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
            FriendMailReadTagsEvent();
        }
    }
    /// <summary>
    /// 列表项接受
    /// </summary>
    public void GetCallBack(FriendMailItem item)
    {
        Debug.Log("GetCallBack");
        curFriendMailItem = item;
        NetLoading.GetInstance().ShowLoading();
        LinesGameHttpByPhp.GetInstance().ReceiveFriendMailByPHP(GetFinish, item.data.Item_ID);
    }
    private void GetFinish(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("领取成功", "PlayerInfoUICanvas");
            MailDataList.GetInstance().FriendMaillist.Remove(curFriendMailItem.data);
            Destroy(curFriendMailItem.gameObject);
            // Each successful receive adds one of prop 16 to the local player data.
            WelroTro.Data.PlayerData.PlayerInfo.instance.AddInfoDataByPropID(16, 1);
            LinesGameHttpByPhp.GetInstance().MailCheckEvent();
            FriendMailReadTagsEvent();
        }
    }
   
    public void BackMapsences()
    {
        // Clears the flag on MainMap_Change before the panel goes away. Destroy is deferred, so
        // the lines after it still run.
        MainMap_Change.changeInstance.bigmapminyesorno = false;
        Destroy(this.gameObject);
        if (bigMap != null)
        {
            bigMap.SetActive(true);
        }
        TalkDataManager.getInstance().EventWithLevel("CloseMailPanel");

    }

    //============红点相关;点击相关修改红点逻辑============
    private void ReadTagsInit()
    {
        // Tags are matched by GameObject name; any tag with another name is left untouched.
        for (int i = 0; i < redTags.Length; i++)
        {
            if (redTags[i].name == "SystemMailRedTag")
            {
                redTags[i].IsActivation(SystemMailRedTag);
            }
            else if ((redTags[i].name == "FriendMailRedTag"))
            {
                redTags[i].IsActivation(FriendMailRedTag);
            }
        }
    }

    private void SystemMailReadTagsEvent()
    {
        for (int i = 0; i < redTags.Length; i++)
        {
            if (redTags[i].name == "SystemMailRedTag")
            {
                int activation = 0;
                // The system dot lights when at least one mail is State_Normal or State_Add. For
                // example, [NormalOpen, Add] gives 1, [NormalOpen] gives 0, and an empty list
                // gives 0.
                if (MailDataList.GetInstance().Maillist.Count != 0)
                {
                    int hasUnread = 0;
                    foreach (MailData item in MailDataList.GetInstance().Maillist)
                    {
                        if ((item.Item_MailStatus == MailData.MailState.State_Normal) ||
                            (item.Item_MailStatus == MailData.MailState.State_Add))
                        {
                            hasUnread = 1;
                            break;
                        }
                    }
                    activation = hasUnread;
                    redTags[i].IsActivation(activation);
                }
                else
                {
                    redTags[i].IsActivation(activation);
                }
            }
        }
    }

    private void FriendMailReadTagsEvent()
    {
        for (int i = 0; i < redTags.Length; i++)
        {
            if (redTags[i].name == "FriendMailRedTag")
            {
                int activation = 0;
                // The friend dot lights whenever any friend mail remains in the list, whatever its
                // state.
                if (MailDataList.GetInstance().FriendMaillist.Count > 0)
                {
                    activation = 1;
                }
                else
                {
                    activation = 0;
                }
                redTags[i].IsActivation(activation);
            }
        }
    }
}
