/*
 * Activity panel that lists the player's tasks and lets them claim rewards. Init starts loading
 * the background bundle, and once it has loaded the task list is fetched. ShowTaskDataByVertical
 * fills the grid, binding task 100 to a fixed first item instead of a grid row. A claim goes to
 * the server; on success the item is marked claimed, the reward is added locally and shown, and
 * CheckRedTag reports whether any task is still claimable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using WelroTro;
using WelroTro.Data;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;

public class ActivityTaskSmallPanel : MonoBehaviour {
	private Image bg;
	private Button btn;
	private Text btnText;

	public ActivityTaskData data;

	private string bundleName;
    private TaskFristItem fristItem;

    public delegate void ActivityRedTagEvent(int state);
	public ActivityRedTagEvent RedTagEventCallback;

	private UIGridPanel TaskGrid;

    public Transform FristTaskPrefab;

    /// <summary>
    /// The item whose claim is in flight. The success handler reads it, so a second claim sent
    /// before the reply would replace it.
    /// </summary>
    private TaskItem claimingItem;
    private TaskFristItem claimingFirstItem;

    private void Awake () {
		// Requires a child named BGImage and a TaskFristItem somewhere below this object.
		bg = transform.FindChild("BGImage").GetComponent<Image>();
        fristItem = GetComponentInChildren<TaskFristItem>();

        bg.gameObject.SetActive(false);
	}
	
	void OnDestroy() {
		AssetResources.instance.RemoveUseAsseteName(bundleName);
	}

	public void Init(ActivityTaskData data) {
		this.data = data;
		bg.sprite = WelrotroSprite.LoadSprite(data.Activity_ImageFileName, "ActivityBg");
		StartCoroutine(LoadSpriteAndShow());
		NetLoading.GetInstance().ShowLoading();
	}

	IEnumerator LoadSpriteAndShow() {
		bundleName = "activity/" + data.Activity_ImageFileName;
		AssetResources.instance.AddAssetName(bundleName);
		AssetResources.instance.LoadAssetBundleByName(bundleName);
		
		while (AssetResources.instance.IsRequestDone(bundleName) == false) {
			yield return null;
		}
		if (bg != null) {
			bg.sprite = WelrotroSprite.LoadSprite(data.Activity_ImageFileName, "ActivityBg"); ;
			bg.gameObject.SetActive(true);
		}


        // The grid lookup and the task request come after the bundle wait, so InitTaskData always
        // finds TaskGrid set.
        TaskGrid = GetComponentInChildren<UIGridPanel>();
        LinesGameHttpByPhp.GetInstance().GetTaskListByPhp(InitTaskData);
	}

    private void InitTaskData(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        ShowTaskDataByVertical();
    }

    public void ShowTaskDataByVertical()
    {
        MyTaskData taskData;
        Transform row = null;
        // Rows are rebuilt from the current MyTaskList each time. The first item is the same
        // object on every rebuild.
        TaskGrid.CleanElement();
        for (int i = 0; i < TaskDataList.GetInstance().MyTaskList.Count; i++)
        {
            taskData = TaskDataList.GetInstance().MyTaskList[i] as MyTaskData;
            if (taskData.taskID == 100)
            {
                fristItem.InitItemData(taskData);
                fristItem.btn.onClick.AddListener(() =>
                {
                    FristTaskFinish(fristItem);
                });
            }
            else
            {
                row = TaskGrid.AddElementHeight();
                TaskItem item = row.GetComponent<TaskItem>();
                item.InitItemData(taskData);
                // item is declared inside the loop, so each lambda captures its own row.
                item.btn.onClick.AddListener(() =>
                {
                    TaskFinish(item);
                });
            }

        }
    }

    private void TaskFinish(TaskItem item)
    {
        // Only state 2 can be claimed, and a successful claim sets it to 3.
        if (item.data.CurState != 2)
        {
            return;
        }
        claimingItem = item;
        // Task 0 is sent with 2 as the last argument, as the first item is; every other task is
        // sent with 1.
        if (item.data.taskID == 0)
        {
            LinesGameHttpByPhp.GetInstance().ReceiveTaskByPhp(TaskFinishSuccess, item.data.taskID, 2);
        }
        else
        {
            LinesGameHttpByPhp.GetInstance().ReceiveTaskByPhp(TaskFinishSuccess, item.data.taskID, 1);
        }
        NetLoading.GetInstance().ShowLoading();
    }

    private void TaskFinishSuccess(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        // On failure only the indicator is ended, and the item stays claimable.
        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("领取成功", "PlayerInfoUICanvas");
            claimingItem.OnFinishState();
            claimingItem.data.CurState = 3;
            PlayerInfo.instance.AddInfoDataByPropID(claimingItem.data.rewardID, claimingItem.data.rewardNum);
            List<AwardData> awardDataListByAll = new List<AwardData>();
            awardDataListByAll.Add(new AwardData(claimingItem.data.rewardID, claimingItem.data.rewardNum));
            AwardManager.GetInstance().ShowAward(awardDataListByAll, GameObject.Find("CanvasMainMap").transform);
            CheckRedTag();
        }
    }

    private void FristTaskFinish(TaskFristItem item)
    {
        claimingFirstItem = item;
        // Unlike TaskFinish, this sends the request without checking the task's state first.
        LinesGameHttpByPhp.GetInstance().ReceiveTaskByPhp(FristTaskFinishSuccess, item.data.taskID, 2);
        NetLoading.GetInstance().ShowLoading();
    }

    private void FristTaskFinishSuccess(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("领取成功", "PlayerInfoUICanvas");
            claimingFirstItem.OnFinishState();
            claimingFirstItem.data.CurState = 3;
            PlayerInfo.instance.AddInfoDataByPropID(claimingFirstItem.data.rewardID, claimingFirstItem.data.rewardNum);
            List<AwardData> awardDataListByAll = new List<AwardData>();
            awardDataListByAll.Add(new AwardData(claimingFirstItem.data.rewardID, claimingFirstItem.data.rewardNum));
            AwardManager.GetInstance().ShowAward(awardDataListByAll, GameObject.Find("CanvasMainMap").transform);
            CheckRedTag();
        }
    }

    private void CheckRedTag()
    {
        // Reports 1 as soon as any task has state 2, otherwise 2; an empty list reports 2.
        int state = 2;
        MyTaskData task = null;
        for (int i = 0; i < TaskDataList.GetInstance().MyTaskList.Count; i++)
        {
            task = TaskDataList.GetInstance().MyTaskList[i] as MyTaskData;
            if (task.CurState == 2)
            {
                state = 1;
                break;
            }
        }

        if (RedTagEventCallback != null)
        {
            RedTagEventCallback(state);
        }
    }
}
