/*
 * Shows a leaderboard for one level, with a friend tab and a country tab. Each tab's data is
 * downloaded once per board from a ranking web service, parsed from JSON into RankData lists and
 * turned into RankItem rows. On the battle win and lose boards, the player's own battle score is
 * merged in first and the list is re-ranked locally. InitStateByType handles every tab change: it
 * swaps the panel, starts the first download, refreshes the rank text and highlights the tab. The
 * coroutines call SetRank again once parsing is done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;
using System.Collections.Generic;
using System;
using WelroTro.Data.PlayerData;

public class RankBoard : MonoBehaviour
{
    /// <summary>
    /// Filled in Start from the child RankBtnType components. Start uses the first two, so the
    /// board needs at least two.
    /// </summary>
    private RankBtnType[] TopBtns;
    public GameObject ObjFriend;
    public GameObject ObjCountry;
    public Transform FriendItemParent;
    public Transform CountryItemParent;
    public Text rank;
    public Text rankInfo;
    public Text tip;
    public static RankBoard Instance;

    /// <summary>
    /// Chooses where Start reads the level id from, and whether downloaded lists are merged with
    /// the battle score and re-ranked.
    /// </summary>
    public RankBoardType rankBoardType;

    void Awake()
    {
        Instance = this;
        // The rank display and the tip panel start hidden. Start shows the tip panel when sharing
        // is unavailable, and SetRank shows the rank once the player is found.
        rankInfo.gameObject.SetActive(false);
        rank.gameObject.SetActive(false);
        tip.transform.parent.gameObject.SetActive(false);
        if (LinesDefine.isChannelVersion)
        {
            tip.text = string.Empty;
        }
    }
    // Use this for initialization
    void Start()
    {
        // Tab order follows the child hierarchy. Each listener reads its tab's Type when clicked,
        // so a Type changed later still applies.
        TopBtns = GetComponentsInChildren<RankBtnType>();
        Button btn = null;
        RankBtnType type = TopBtns[0];
        btn = type.GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            InitStateByType(TopBtns[0].Type);
        });

        type = TopBtns[1];
        btn = type.GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            InitStateByType(TopBtns[1].Type);
        });
        // Highlights the friend tab at once; its data is loaded only through InitData or a tab
        // click.
        SelectTopButton(RankType.Type_Friend);


        if (!NativeManager.Instance.canShareMessage)
        {
            tip.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            // The level id comes from the parent win or lose panel's battle logic. On other board
            // types Start loads nothing, and a tab click alone would fetch for the default level 1
            // unless InitData was called.
            if (rankBoardType == RankBoardType.Type_BattleWin)
            {
                MapLevelWin win = transform.parent.GetComponent<MapLevelWin>();
                if (win != null)
                {
                    InitData(win.battleLogic.currentLevelData.levelManager.levelID);
                }
            }
            else if (rankBoardType == RankBoardType.Type_BattleLose)
            {
                BattleFail fail = transform.parent.GetComponent<BattleFail>();
                if (fail != null)
                {
                    InitData(fail.battleLogic.currentLevelData.levelManager.levelID);
                }
            }
        }
    }

    public void InitData(int levelID)
    {
		Debug.Log ("========================levelID=" + levelID);
        // levelId is stored before the tab is initialised, because the download coroutines read it
        // when they start.
        levelId = levelID;
        InitStateByType(RankType.Type_Friend, false);
        rank.text = "20";
    }

    /// <summary>
    /// 根据类型初始化状态
    /// </summary>
    /// <param name="type">类型</param>
    public void InitStateByType(RankType type, bool isNeedSound = true)
    {
        if (isNeedSound)
        {
            WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
        }
        switch (type)
        {
            case RankType.Type_Friend:
                ObjFriend.SetActive(true);
                ObjCountry.SetActive(false);
                // Loads data on the first visit only; later visits reuse the rows already built.
                InitFriendData();

                break;

            case RankType.Type_Country:
                ObjCountry.SetActive(true);
                ObjFriend.SetActive(false);
                InitCountryData();
                break;
        }
        // SetRank runs before any new download finishes, so on a first visit it works from the
        // list as it stands. The coroutine calls it again once the download ends.
        SetRank(type);
        SelectTopButton(type);
    }
    /// <summary>
    /// True until a download has been started for the tab; after that, visits skip the request.
    /// </summary>
    private bool isFriendFirst = true;
    private bool isCountryFirst = true;
    private int levelId = 1;
    private int showCount = 10;
    private void InitFriendData()
    {
        // The analytics event is sent on every visit, before the first-visit check.
        TalkDataManager.getInstance().EventWithLevelAndRole("ClickRank_Friend", 0);
        if (!isFriendFirst)
        {
            return;
        }

        // When sharing is unavailable the flag stays true, so a later visit can still start the
        // download.
        if (!NativeManager.Instance.canShareMessage)
        {
            return;
        }
        StartCoroutine(GetRankOfFriend(0, showCount, levelId));
        // Cleared as soon as the coroutine starts, so a second click during the download does not
        // start another one.
        isFriendFirst = false;
    }

    private void InitCountryData()
    {
        TalkDataManager.getInstance().EventWithLevelAndRole("ClickRank_Country", 0);
        if (!isCountryFirst)
        {
            return;
        }

        if (!NativeManager.Instance.canShareMessage)
        {
            return;
        }

        StartCoroutine(GetRankOfCountry(1, showCount, levelId));
        isCountryFirst = false;
    }

    /// <summary>
    /// 选择页签
    /// </summary>
    /// <param name="type">Type.</param>
    public void SelectTopButton(RankType type)
    {
        // Exactly the tabs whose Type matches get the selected animation state; all the others go
        // back to normal.
        for (int i = 0; i < TopBtns.Length; i++)
        {
            if (TopBtns[i].Type == type)
            {
                TopBtns[i].SelectState();
            }
            else
            {
                TopBtns[i].NormalState();
            }
        }
    }

    private int friendRank = -1;
    private int countryRank = -1;
    private void SetRank(RankType type)
    {
        if (type == RankType.Type_Friend)
        {
            // GetFriendRank also stores the player's entry in selfData.
            friendRank = GetFriendRank();
            Debug.Log("=========================================" + friendRank);
            if (friendRank != -1)
            {
                rankInfo.gameObject.SetActive(true);
                rank.gameObject.SetActive(true);
                rank.text = friendRank + "";
            }
            else
            {
                rankInfo.gameObject.SetActive(false);
                rank.gameObject.SetActive(false);
            }
        }
        else if (type == RankType.Type_Country)
        {
                rankInfo.gameObject.SetActive(false);
                rank.gameObject.SetActive(false);
        }
    }

    IEnumerator GetRankOfFriend(int type, int count, int level)
    {
        // Waits one frame before looking up the canvas and showing the loading indicator.
        yield return null;
        Transform canvas = GameObject.Find("PlayerInfoUICanvas").transform;
        if (canvas != null)
        {
            SmallLoading.GetInstance().ShowLoading(canvas);
        }
        string access_token = PlayerInfo.instance.playerData.channel;
		// The level becomes the rank group. This request differs from the country one only in its
		// scope value and the added count.
		string url = "https://m.game.weibo.cn/api/mgp/rank/show?access_token=" + access_token + "&appkey=YOUR_WEIBO_APP_KEY&rank_key=1&rank_group=" + level + "&scope=0";
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            JsonData json = JsonMapper.ToObject(www.text);
            int total = (int)json["total_number"];
            Debug.Log("======================" + total);
            JsonData ranks = json["ranks"];
            // Cleared before parsing, so a reload replaces the entries instead of appending to
            // them.
            friendDataList.Clear();
            for (int i = 0; i < ranks.Count; i++)
            {
                // score arrives as a string and is parsed with int.Parse, which throws on text
                // that is not an integer. order is kept as the rank.
                string score = (string)ranks[i]["score"];
                int index = (int)ranks[i]["order"];
                JsonData user = ranks[i]["user"];
                // The user id is turned into a string with ToString so it can be compared with the
                // player's channelSUID string.
                string suid = user["id"].ToString();
                string name = (string)user["name"];
                string iconUrl = (string)user["avatar_large"];
                RankData rankData = new RankData();
                rankData.Item_Name = name;
                rankData.Item_IconFileName = iconUrl;
                rankData.Score = int.Parse(score);
                rankData.Item_Suid = suid;
                rankData.Item_Rank = index;
                friendDataList.Add(rankData);
            }

            // Only battle boards merge in the player's score and recompute ranks; other boards
            // keep the server's order values.
            if (rankBoardType == RankBoardType.Type_BattleWin || rankBoardType == RankBoardType.Type_BattleLose)
            {
                FriendSort();
            }

            SetRankItem(friendDataList, FriendItemParent);

            isFriendFirst = false;

        }
        else
        {
            
            Debug.Log("www.error=" + www.error);
        }
        // Runs after both success and failure, so a failed request also clears the indicator.
        SmallLoading.GetInstance().EndLoading();

        // Runs even on error, so the rank display is hidden when no data loaded; only while the
        // friend tab is shown.
        if (ObjFriend.activeSelf)
        {
            SetRank(RankType.Type_Friend);
        }
    }

    public void CheckToken(string str)
    {
    }

    private void SetRankItem(List<RankData> rankList, Transform parent)
    {
        // length is the row count capped at 10. It marks the last shown row and sets the container
        // height.
        int length = rankList.Count > 10 ? 10 : rankList.Count;
        for (int i = 0; i < rankList.Count; i++)
        {
            if (i >= showCount)
            {
                continue;
            }
            GameObject prefab = Resources.Load("GameDialog/RankItem") as GameObject;
            GameObject row = Instantiate(prefab) as GameObject;
            row.transform.SetParent(parent);
            row.transform.localScale = Vector3.one;
            row.transform.localPosition = Vector3.zero;
            row.transform.localEulerAngles = Vector3.zero;

            RankItem item = row.GetComponent<RankItem>();
            // The first argument is false only for the row at position length - 1, and true for
            // every other row.
            item.Init(i == length - 1 ? false : true, rankList[i].Item_Rank, rankList[i].Score, rankList[i].Item_Name, rankList[i].Item_IconFileName);
        }

        GridLayoutGroup grid = parent.GetComponent<GridLayoutGroup>();
        float x = grid.cellSize.x;
        // Same formula as HeadInfo: with 12 entries, cells 80 high and spacing 5, length is 10 and
        // the height is 85 * 10 - 5 = 845.
        float y = (grid.cellSize.y + grid.spacing.y) * length - grid.spacing.y;
        parent.GetComponent<RectTransform>().sizeDelta = new Vector2(x, y);
    }

    private int GetFriendRank()
    {
        for (int i = 0; i < friendDataList.Count; i++)
        {
            // Matches on channelSUID only. The first match wins and is also kept in selfData.
            if (PlayerInfo.instance.playerData.channelSUID.Equals(friendDataList[i].Item_Suid.ToString()))
            {
                selfData = friendDataList[i];
                return friendDataList[i].Item_Rank;
            }
        }
        return -1;
    }

    private void FriendSort()
    {
        bool hasSelf = false;
        for (int i = 0; i < friendDataList.Count; i++)
        {
            // The player is matched by id or by display name. When several entries match, selfData
            // keeps the last one.
            if (PlayerInfo.instance.playerData.channelSUID.Equals(friendDataList[i].Item_Suid.ToString()) ||
                PlayerInfo.instance.playerData.channeName.Equals(friendDataList[i].Item_Name.ToString()))
            {
                hasSelf = true;
                selfData = friendDataList[i];
            }
        }

        int score = 0;
        if (rankBoardType == RankBoardType.Type_BattleWin)
        {
            MapLevelWin win = transform.parent.GetComponent<MapLevelWin>();
            if (win != null)
            {
                // The player's listed score is only raised to the battle total, never lowered, so
                // the better of the two stays.
                if (selfData != null && win.battleLogic.totalScore > selfData.Score)
                {
                    selfData.Score = win.battleLogic.totalScore;
                }
                // score stays 0 when the parent panel is missing. It is used only for an entry
                // added below.
                score = win.battleLogic.totalScore;
            }
        }
        else if (rankBoardType == RankBoardType.Type_BattleLose)
        {
            BattleFail fail = transform.parent.GetComponent<BattleFail>();
            if (fail != null)
            {
                if (selfData != null && fail.battleLogic.totalScore > selfData.Score)
                {
                    selfData.Score = fail.battleLogic.totalScore;
                }
                score = fail.battleLogic.totalScore;
            }
        }

        // A player without a channel id gets no added entry.
        if (!hasSelf && PlayerInfo.instance.playerData.channelSUID != null && !PlayerInfo.instance.playerData.channelSUID.Equals(string.Empty))
        {
            RankData data = new RankData();
            data.Item_Suid = PlayerInfo.instance.playerData.channelSUID;
            data.Item_Name = PlayerInfo.instance.playerData.channeName;
            data.Item_IconFileName = PlayerInfo.instance.playerData.channelHead;
            data.Score = score;

            friendDataList.Add(data);
        }
        // RankCompare orders by descending score. List.Sort is not stable, so entries with equal
        // scores can come out in any order.
        friendDataList.Sort(new RankCompare());
        for (int i = 0; i < friendDataList.Count; i++)
        {
            // Ranks are rewritten as positions 1 to n. Scores 500 and 300, with an added player at
            // 400, become 500, 400, 300 with ranks 1, 2, 3.
            friendDataList[i].Item_Rank = i + 1;
        }
    }

    /// <summary>
    /// Does the same merge and re-rank as FriendSort, on the country list.
    /// </summary>
    private void CountrySort()
    {
        bool hasSelf = false;
        for (int i = 0; i < countryDataList.Count; i++)
        {
            if (PlayerInfo.instance.playerData.channelSUID.Equals(countryDataList[i].Item_Suid.ToString()) ||
                PlayerInfo.instance.playerData.channeName.Equals(countryDataList[i].Item_Name.ToString()))
            {
                hasSelf = true;
                selfData = countryDataList[i];
            }
        }

        int score = 0;
        if (rankBoardType == RankBoardType.Type_BattleWin)
        {
            MapLevelWin win = transform.parent.GetComponent<MapLevelWin>();
            if (win != null)
            {
                if (selfData != null && win.battleLogic.totalScore > selfData.Score)
                {
                    selfData.Score = win.battleLogic.totalScore;
                }
                score = win.battleLogic.totalScore;
            }
        }
        else if (rankBoardType == RankBoardType.Type_BattleLose)
        {
            BattleFail fail = transform.parent.GetComponent<BattleFail>();
            if (fail != null)
            {
                if (selfData != null && fail.battleLogic.totalScore > selfData.Score)
                {
                    selfData.Score = fail.battleLogic.totalScore;
                }
                score = fail.battleLogic.totalScore;
            }
        }

        if (!hasSelf && PlayerInfo.instance.playerData.channelSUID != null && !PlayerInfo.instance.playerData.channelSUID.Equals(string.Empty))
        {
            RankData data = new RankData();
            data.Item_Suid = PlayerInfo.instance.playerData.channelSUID;
            data.Item_Name = PlayerInfo.instance.playerData.channeName;
            data.Item_IconFileName = PlayerInfo.instance.playerData.channelHead;
            data.Score = score;
            countryDataList.Add(data);
        }
        countryDataList.Sort(new RankCompare());
        for (int i = 0; i < countryDataList.Count; i++)
        {
            countryDataList[i].Item_Rank = i + 1;
        }
    }

    private int GetCountryRank()
    {
        for (int i = 0; i < countryDataList.Count; i++)
        {
            if (PlayerInfo.instance.playerData.channelSUID.Equals(countryDataList[i].Item_Suid.ToString()))
            {
                return countryDataList[i].Item_Rank;
            }
        }
        return -1;
    }

    IEnumerator GetRankOfCountry(int type, int count, int level)
    {
        yield return null;
        Transform canvas = GameObject.Find("PlayerInfoUICanvas").transform;
        if (canvas != null)
        {
            SmallLoading.GetInstance().ShowLoading(canvas);
        }
        string access_token = PlayerInfo.instance.playerData.channel;
		// Uses scope 1 and a count of 10, instead of the friend request's scope 0.
		string url = "https://m.game.weibo.cn/api/mgp/rank/show?access_token=" + access_token + "&appkey=YOUR_WEIBO_APP_KEY&rank_key=1&rank_group=" + level + "&scope=1&count=10";
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            JsonData json = JsonMapper.ToObject(www.text);
            int total = (int)json["total_number"];
            Debug.Log("======================" + total);
            JsonData ranks = json["ranks"];
            countryDataList.Clear();
            for (int i = 0; i < ranks.Count; i++)
            {
                string score = (string)ranks[i]["score"];
                int index = (int)ranks[i]["order"];
                JsonData user = ranks[i]["user"];
                string suid = user["id"].ToString();
                if (PlayerInfo.instance.playerData.channelSUID.Equals(suid.ToString()))
                {
                    countryRank = index;
                }
                string name = (string)user["name"];
                string iconUrl = (string)user["avatar_large"];
                RankData rankData = new RankData();
                rankData.Item_Name = name;
                rankData.Item_IconFileName = iconUrl;
                rankData.Score = int.Parse(score);
                rankData.Item_Suid = suid;
                rankData.Item_Rank = index;
                countryDataList.Add(rankData);
                Debug.Log("@@@@@@@@@@@@ score =" + score + " name=" + name + " iconUrl=" + iconUrl);
            }


            if (rankBoardType == RankBoardType.Type_BattleWin || rankBoardType == RankBoardType.Type_BattleLose)
            {
                CountrySort();
            }
            SetRankItem(countryDataList, CountryItemParent);

            isCountryFirst = false;
        }
        else
        {
            Debug.LogError("www.error=" + www.error);
        }

        SmallLoading.GetInstance().EndLoading();

        if (ObjCountry.activeSelf)
        {
            SetRank(RankType.Type_Country);
        }
    }

    private void OnDestroy()
    {
        // Ends the loading indicator in case the board is destroyed while a download is running,
        // since the coroutine stops along with the board.
        SmallLoading.GetInstance().EndLoading();
        Instance = null;
    }

    #region 本地数据封装
    /// <summary>
    /// The player's entry, set by the most recent search that found it. FriendSort and CountrySort
    /// raise its score.
    /// </summary>
    private RankData selfData;
    private List<RankData> friendDataList = new List<RankData>();

    private List<RankData> countryDataList = new List<RankData>();
    #endregion
}
