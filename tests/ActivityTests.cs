/*
 * Drives the activity centre end to end against a local game server. Each test restarts the game,
 * starts the server with a seed that may be edited as text, boots, taps UI objects by path and
 * runs frames, then checks UI text, tab badges and the player's currencies. A tap run for a single
 * frame lets a test read the prompt shown at once. A later Engine.Run then gives the server's
 * reply time to be applied. Each server lives inside a using block, so a test that opens twice
 * stops the first server before starting the next.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;
using Xunit;

public class ActivityTests
{
    /// <summary>
    /// Taps go through Program.Command by object path, as a player would. The default 30 frames
    /// give any request the tap sends time to be answered and applied before the caller checks.
    /// </summary>
    static void Tap(string name, int frames = 30)
    {
        Program.Command("tap", name);
        Engine.Run(frames);
    }

    static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    // The newest prompt.
    static string Prompt()
    {
        // The newest prompt is taken to be the last child added to PlayerInfoUICanvas. A last
        // child without a Text component makes this throw rather than return an empty string.
        Transform canvas = GameObject.Find("PlayerInfoUICanvas").transform;
        return canvas.GetChild(canvas.childCount - 1).GetComponent<Text>().text;
    }

    static bool Badge(string tab)
    {
        // The tab's instance carries the "(Clone)" suffix, and its ReadTag being active is what
        // the tests treat as the badge being shown.
        return GameObject.Find(tab + "(Clone)").GetComponent<ActivityGruopItem>().ReadTag.activeSelf;
    }

    static PlayerData Player
    {
        get { return PlayerInfo.instance.playerData; }
    }

    // A fresh start against the server (seed changed by edit), then the map's activity button (or the backpack).
    static IDisposable Open(Func<string, string> edit = null, string button = "ActivityButton")
    {
        // The order matters: the game is reset first, and the server is started before Boot so
        // that Boot's requests have something to answer them. The caller must dispose the returned
        // server. Every seed edit is a plain text Replace, so if the seed text no longer matches
        // exactly, the edit silently does nothing and only later asserts fail.
        GameRestart.Run(true);
        IDisposable server = GameHost.StartServer(edit);
        GameHost.Boot();
        Tap(button);
        return server;
    }

    [Fact]
    public void TheCentreOpensFromTheMapWithATabPerActivityAndClosingClearsTheBadgeAndReleasesTheBundle()
    {
        using (Open())
        {
            ActivityGroup group = GameObject.Find("ActivityGroup").GetComponent<ActivityGroup>();
            // The tab order checked here is what later tests rely on when they index groupItems:
            // index 8 is 道具礼包 and index 9 is 超值礼包.
            Assert.Equal(new[] { "签到", "每日任务", "累计登录", "月卡", "充值有礼", "摇钱树", "成长计划", "公告", "道具礼包", "超值礼包" },
                group.groupItems.Select(t => t.Name.text));
            Assert.NotNull(GameObject.Find("ActivityHualunSmallPanel(Clone)"));
            Assert.False(group.leftTag.activeSelf);
            Assert.True(group.rightTag.activeSelf);
            (group.GetComponentInChildren<UIGridPanel>().transform as RectTransform).anchoredPosition = new Vector2(-2000, 0);
            Engine.Run(1);
            Assert.True(group.leftTag.activeSelf);
            Assert.False(group.rightTag.activeSelf);

            // The map's activity badge is shown while the centre is open and cleared on close.
            // After ClearAssetGc, the "activity/Activity" bundle must be gone from bundleFiles.
            Assert.True(MainMap_Change.changeInstance.activityTag.gameObject.activeSelf);
            Tap("ActivityCenter(Clone)/CloseButton");
            Assert.Null(GameObject.Find("ActivityCenter(Clone)"));
            Assert.False(MainMap_Change.changeInstance.activityTag.gameObject.activeSelf);
            AssetResources.instance.ClearAssetGc();
            Assert.False(AssetResources.instance.bundleFiles.ContainsKey("activity/Activity"));
        }
    }

    [Fact]
    public void SignInLoginAndMonthCardRepliesAnswerWhenTheListLacksTheirActivity()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer())
        {
            GameHost.Boot();
            // The list is left holding only a task activity, so none of the three requests below
            // finds its own activity. Each callback must still run exactly once within 30 frames.
            ActivityDataList.GetInstance().ActivityList.Clear();
            ActivityDataList.GetInstance().ActivityList.Add(new ActivityTaskData { Activity_Type = ActivityData.ActivityType.Type_Task });
            int answers = 0;
            LinesGameHttpByPhp.GetInstance().GetActivitySignListByPhp(ok => answers++);
            LinesGameHttpByPhp.GetInstance().GetLoginRewardByPHP(ok => answers++);
            LinesGameHttpByPhp.GetInstance().GetActivityMonthlyStatusByPHP(ok => answers++);
            Engine.Run(30);
            Assert.Equal(3, answers);
        }
    }

    [Fact]
    public void TheBackpackShowsTheGoodsOnlyAndABuyClosesIt()
    {
        using (Open(null, "BackPackButton"))
        {
            Assert.True(MainMap_Change.changeInstance.backPackTag.gameObject.activeSelf);
            // Opened from the backpack, the centre lists only the goods tab.
            Assert.Equal(new[] { "道具礼包" }, GameObject.Find("ActivityGroup").GetComponent<ActivityGroup>().groupItems.Select(t => t.Name.text));
            int diamonds = Player.playerDiamonds;
            // One frame is enough for the prompt. The 50 diamonds are only taken once the next 30
            // frames have let the reply arrive, and the purchase then closes the centre and clears
            // the backpack badge.
            Tap("ActivityShopSmallPanel(Clone)/btn", 1);
            Assert.Equal("购买成功", Prompt());
            Engine.Run(30);
            Assert.Equal(diamonds - 50, Player.playerDiamonds);
            Assert.Null(GameObject.Find("ActivityCenter(Clone)"));
            Assert.False(MainMap_Change.changeInstance.backPackTag.gameObject.activeSelf);
        }
    }

    [Fact]
    public void ATabOpensItsPanelInPlaceOfTheOldAndItsBadgeFollowsTheDaySeen()
    {
        using (Open())
        {
            Tap("ActivityGroupDailyLoginItem(Clone)/btn");
            Tap("ActivityGroupMonthlyItem(Clone)/btn");
            // Opening a second tab destroys the first tab's panel rather than stacking a new panel
            // on it.
            Assert.Null(GameObject.Find("ActivityDailyLoginSmallPanel(Clone)"));
            Assert.NotNull(GameObject.Find("ActivityMonthlySmallPanel(Clone)"));

            Assert.True(Badge("ActivityGroupChengqiItem"));
            Tap("ActivityGroupChengqiItem(Clone)/btn");
            Assert.False(Badge("ActivityGroupChengqiItem"));
            // Opening the tab stores today's date, in yyyyMMdd form, under the key 成长计划. Reopening
            // the centre on the same day therefore leaves the badge off.
            Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), WelrotroSave.GetString("成长计划"));
            Tap("ActivityCenter(Clone)/CloseButton");
            Tap("ActivityButton");
            Assert.False(Badge("ActivityGroupChengqiItem"));
        }
    }

    [Fact]
    public void TheNoticeTabShowsItsNameAndPicture()
    {
        using (Open())
        {
            Tap("ActivityGroupNoticeItem(Clone)/btn");
            Assert.Equal("公告", Text("ActivityGroupNoticeItem(Clone)/Name"));
            Assert.True(GameObject.Find("ActivityNoticeSmallPanel(Clone)/BG").activeSelf);
        }
    }

    [Fact]
    public void ASignedDayIsClaimedCreditedAndShownOnceAndALaterDayIsNot()
    {
        using (Open())
        {
            // Before any claim the panel reads 1/7.
            Assert.Equal("1/7", Text("ActivityHualunSmallPanel(Clone)/SignNum"));
            SignItem[] days = UnityEngine.Object.FindObjectsOfType<SignItem>();
            int golds = Player.playerGolds;
            // Clicking the second day leaves its State at 1. The claim happens through the first
            // SignItem found by path, which the test expects to be days[0]: it ends at State 3
            // with its FinishIcon shown, 100 golds credited and the tab badge cleared.
            days[1].btn.onClick.Invoke();
            Engine.Run(30);
            Assert.Equal(1, days[1].data.State);
            Tap("SignItem(Clone)/btn");
            Assert.Equal(golds + 100, Player.playerGolds);
            Assert.Equal("金币 x100", Text("CanvasChoose/AwardPanel/Award_11"));
            Assert.Equal(3, days[0].data.State);
            Assert.True(days[0].FinishIcon.activeSelf);
            Assert.False(Badge("ActivityGroupHualunItem"));
        }
    }

    [Fact]
    public void AReachedLoginDayIsClaimedAndALaterOneIsLocked()
    {
        using (Open())
        {
            Tap("ActivityGroupDailyLoginItem(Clone)/btn");
            int golds = Player.playerGolds;
            // Day1 pays 200 golds and loses its button. Day2 has no button either, because it is
            // locked and shows UnFinishGO instead.
            Tap("Day1/btn");
            Assert.Equal(golds + 200, Player.playerGolds);
            Assert.Equal("金币 x200", Text("PlayerInfoUICanvas/AwardPanel/Award_11"));
            Assert.True(GameObject.Find("Day1/FinishIcon").activeSelf);
            Assert.Null(GameObject.Find("Day1/btn"));
            Assert.Null(GameObject.Find("Day2/btn"));
            Assert.True(GameObject.Find("Day2/UnFinishGO").activeSelf);
        }
    }

    [Fact]
    public void WithoutAMonthCardTheButtonGoesToTheShopAndWithOneItsFirstRewardIsClaimed()
    {
        using (Open())
        {
            Tap("ActivityGroupMonthlyItem(Clone)/btn");
            // Without a month card, the button closes the centre and opens VipShopMain under
            // CanvasMainMap.
            Tap("ActivityMonthlySmallPanel(Clone)/btn");
            Assert.Null(GameObject.Find("ActivityCenter(Clone)"));
            Assert.NotNull(GameObject.Find("CanvasMainMap/VipShopMain(Clone)"));
        }
        // With the first monthCard entry seeded as "30", the button reads 领取奖励 and the tab shows a
        // badge. A claim then adds 30 diamonds, clears the badge and swaps btn for DisEnablebtn.
        using (Open(seed => seed.Replace("\"monthCard\": [\"\", \"\"]", "\"monthCard\": [\"30\", \"\"]")))
        {
            Tap("ActivityGroupMonthlyItem(Clone)/btn");
            Assert.Equal("领取奖励", Text("ActivityMonthlySmallPanel(Clone)/btn/btnText"));
            Assert.True(Badge("ActivityGroupMonthlyItem"));
            int diamonds = Player.playerDiamonds;
            Tap("ActivityMonthlySmallPanel(Clone)/btn");
            Assert.Equal(diamonds + 30, Player.playerDiamonds);
            Assert.False(Badge("ActivityGroupMonthlyItem"));
            Assert.Null(GameObject.Find("ActivityMonthlySmallPanel(Clone)/btn"));
            Assert.True(GameObject.Find("ActivityMonthlySmallPanel(Clone)/DisEnablebtn").activeSelf);
        }
    }

    [Fact]
    public void AFinishedTaskIsClaimedCreditedAndShownAndAnUnfinishedOneIsNot()
    {
        using (Open())
        {
            Tap("ActivityGroupTaskItem(Clone)/btn");
            int golds = Player.playerGolds;
            int diamonds = Player.playerDiamonds;
            // The first task is already finished, so the prompt comes after one frame and the 100
            // golds come once the reply has been applied.
            Tap("TaskItem(Clone)/btn", 1);
            Assert.Equal("领取成功", Prompt());
            Engine.Run(30);
            Assert.Equal(golds + 100, Player.playerGolds);
            Assert.Equal("金币 x100", Text("CanvasMainMap/AwardPanel/Award_11"));
            Assert.True(GameObject.Find("TaskItem(Clone)/FinishIcon").activeSelf);

            // The second task is opened and its claim is refused locally with 任务未完成. Golds and
            // diamonds stay unchanged and its CurState stays 1.
            UnityEngine.Object.FindObjectsOfType<TaskItem>()[1].btn.onClick.Invoke();
            Tap("TaskFristItem/btn", 1);
            Assert.Equal("任务未完成", Prompt());
            Engine.Run(30);
            Assert.Equal(golds + 100, Player.playerGolds);
            Assert.Equal(diamonds, Player.playerDiamonds);
            Assert.Equal(1, GameObject.Find("TaskFristItem").GetComponent<TaskFristItem>().data.CurState);
        }
    }

    [Fact]
    public void TheChengqiPanelShowsItsDescription()
    {
        using (Open())
        {
            Tap("ActivityGroupChengqiItem(Clone)/btn");
            Assert.Equal("登录第二天领成长大礼", Text("ActivityChengqiSmallPanel(Clone)/Description"));
        }
    }

    [Fact]
    public void TheTopUpEventShowsProgressAndTakesThePhoneNumberOnceReached()
    {
        using (Open())
        {
            Tap("ActivityGroupRechargeItem(Clone)/btn");
            // With vipAmount at 0, progress reads 0/168 and the button leads to the shop. The
            // second run seeds 200, which reaches the goal and shows AccumulatedYes.
            Assert.Equal("0/168", Text("ActivityRecharge(Clone)/Money"));
            Tap("ActivityRecharge(Clone)/RechargeButton");
            Assert.NotNull(GameObject.Find("PlayerInfoUICanvas/VipShopMain(Clone)"));
        }
        using (Open(seed => seed.Replace("\"vipAmount\": 0", "\"vipAmount\": 200")))
        {
            Tap("ActivityGroupRechargeItem(Clone)/btn");
            Assert.True(GameObject.Find("ActivityRecharge(Clone)/AccumulatedYes").activeSelf);
            Assert.True(Badge("ActivityGroupRechargeItem"));
            Tap("ActivityRecharge(Clone)/SubmitButton");
            ActivityRechargeSmallPanelPrefabs form = GameObject.Find("ActivityRechargeSmallPanelPrefabs(Clone)").GetComponent<ActivityRechargeSmallPanelPrefabs>();
            // A 10-digit first number is rejected in the form's Tips.
            form.Photo1.text = "1380000000";
            form.Photo2.text = "13800000000";
            Tap("ActivityRechargeSmallPanelPrefabs(Clone)/SubmitButton", 1);
            Assert.Contains("请输入11位数字", form.Tips.text);
            // Two 11-digit numbers that differ give the error prompt and clear the first field.
            // Matching numbers are accepted, and after the reply the form is gone, typle is 2 and
            // the badge is cleared.
            form.Photo1.text = "13800000001";
            Tap("ActivityRechargeSmallPanelPrefabs(Clone)/SubmitButton", 1);
            Assert.Equal("输入错误，请输入正确的手机号码", Prompt());
            Assert.True(string.IsNullOrEmpty(form.Photo1.text));
            form.Photo1.text = "13800000000";
            form.Photo2.text = "13800000000";
            Tap("ActivityRechargeSmallPanelPrefabs(Clone)/SubmitButton", 1);
            Assert.Equal("您已经成功提交,请静候佳音", Prompt());
            Engine.Run(30);
            Assert.Null(GameObject.Find("ActivityRechargeSmallPanelPrefabs(Clone)"));
            Assert.Equal(2, GameObject.Find("ActivityRecharge(Clone)").GetComponent<ActivityRechargeSmallPanel>().typle);
            Assert.False(Badge("ActivityGroupRechargeItem"));
        }
    }

    [Fact]
    public void AShakeUsesAFreeTurnThenPaidOnesAndShowsTheRewardAndARefusedOneCostsNothing()
    {
        // The seed is edited to free 1 and luckDrawNum 1, so one free shake and one paid shake are
        // available. The shake runs 120 frames so that its result is shown before the checks.
        using (Open(seed => seed.Replace("\"free\": 5", "\"free\": 1").Replace("\"luckDrawNum\": 0", "\"luckDrawNum\": 1")))
        {
            Tap("ActivityGroupShakeTreeItem(Clone)/btn");
            int golds = Player.playerGolds;
            Tap("Freebtn", 120);
            Assert.Equal(golds + 200, Player.playerGolds);
            Assert.Equal("4/5", Text("ActivityShakeTree(Clone)/FreeNumText"));
            Assert.Equal("x2", Text("CanvasChoose/ShakeRewardPrefabs(Clone)/Multiple"));
            Assert.Equal("200", Text("CanvasChoose/ShakeRewardPrefabs(Clone)/Reward"));
            Tap("ShakeRewardPrefabs(Clone)/CloseButton");

            ActivityShakeTreeSmallPanel panel = GameObject.Find("ActivityShakeTree(Clone)").GetComponent<ActivityShakeTreeSmallPanel>();
            // With no free shakes left, 5 diamonds are refused at once. With 50 diamonds the paid
            // shake goes through: ShakeTreeNumber falls from 1 to 0, golds reach the start plus
            // 300, and diamonds drop to 40.
            Player.ShakeTreeFreeNumber = 0;
            Player.playerDiamonds = 5;
            panel.ShakeTreeCallBack();
            Assert.Equal("钻石不足请及时充值", Prompt());
            Player.playerDiamonds = 50;
            Assert.Equal(1, Player.ShakeTreeNumber);
            panel.ShakeTreeCallBack();
            Engine.Run(120);
            Assert.Equal(0, Player.ShakeTreeNumber);
            Assert.Equal("x1", Text("CanvasChoose/ShakeRewardPrefabs(Clone)/Multiple"));
            Assert.Equal(golds + 300, Player.playerGolds);
            Assert.Equal(40, Player.playerDiamonds);
            panel.ShakeTreeCallBack();
            Assert.Equal("本日兑换次数已用光", Prompt());
            // The local count is set back to 1, so the panel no longer refuses by itself. The
            // refusal prompt still comes, the count is left unspent and no NetLoading overlay
            // stays behind.
            Player.ShakeTreeNumber = 1;
            panel.ShakeTreeCallBack();
            Engine.Run(30);
            Assert.Equal("本日兑换次数已用光", Prompt());
            Assert.Equal(1, Player.ShakeTreeNumber);
            Assert.Null(GameObject.Find("NetLoading"));
        }
    }

    [Fact]
    public void AnOfferForMoneyGoesToBillingWithItsCountsAndIsLeftUnpaidAndOneForDiamondsIsBoughtOnTheServer()
    {
        using (Open())
        {
            ActivityGroup group = GameObject.Find("ActivityGroup").GetComponent<ActivityGroup>();
            int diamonds = Player.playerDiamonds;
            int energy = Player.playerRemainEnergy;
            // Tab 9 is the money offer. The console is redirected only for the tap so the billing
            // log can be searched for the pt value exactly as written, and payment fails with no
            // change to diamonds or energy.
            group.groupItems[9].btn.onClick.Invoke();
            Engine.Run(1);
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            Tap("ActivityShopSmallPanel(Clone)/btn", 1);
            Console.SetOut(console);
            Assert.Contains("\"pt\":\"8|60|10\"", log.ToString());
            Assert.Equal("支付失败", Prompt());
            Assert.Equal(diamonds, Player.playerDiamonds);
            Assert.Equal(energy, Player.playerRemainEnergy);

            // Tab 8 is bought with 50 diamonds on the server. Unlike a purchase made from the
            // backpack, it leaves the centre open with all 10 tabs.
            group.groupItems[8].btn.onClick.Invoke();
            Engine.Run(1);
            Tap("ActivityShopSmallPanel(Clone)/btn");
            Assert.Equal(diamonds - 50, Player.playerDiamonds);
            Assert.NotNull(GameObject.Find("ActivityCenter(Clone)"));
            Assert.Equal(10, group.groupItems.Length);
        }
    }

    [Fact]
    public void AnOfferOpenedAgainEndsItsLoadingOverlay()
    {
        using (Open())
        {
            Tap("ActivityGroupShopItem(Clone)/btn");
            Tap("ActivityGroupChengqiItem(Clone)/btn");
            // Reopening the shop tab after another tab must not leave the NetLoading overlay
            // behind.
            Tap("ActivityGroupShopItem(Clone)/btn");
            Assert.Null(GameObject.Find("NetLoading"));
        }
    }

    [Fact]
    public void TheShopListsItsGoodsWithinTheirLimitsAndAMoneyGoodIsLeftUnpaidUntilThePhonePays()
    {
        using (Open())
        {
            Tap("ActivityGroupRechargeItem(Clone)/btn");
            Tap("ActivityRecharge(Clone)/RechargeButton");
            // Goods_5 is the 60-diamond good. A tap shows 支付失败 after one frame and credits
            // nothing, and only SMSPaySuccess with an order id adds the 60 diamonds.
            Assert.Equal("60钻石 6", Text("VipShopMain(Clone)/goodsParent/Goods_5"));
            int diamonds = Player.playerDiamonds;
            Tap("Goods_5", 1);
            Assert.Equal("支付失败", Prompt());
            Engine.Run(30);
            Assert.Equal(diamonds, Player.playerDiamonds);
            GameObject.Find("NativeManager").GetComponent<SinaGameManager>().SMSPaySuccess("sms-order-1");
            Engine.Run(30);
            Assert.Equal(diamonds + 60, Player.playerDiamonds);
        }
        // Marking the entry with Money 600 as purchased and bought removes Goods_5 from the list,
        // while the list itself still appears.
        using (Open(seed => seed.Replace("\"Money\": 600,", "\"Money\": 600, \"Purchase\": 1, \"bought\": 1,")))
        {
            Tap("ActivityGroupRechargeItem(Clone)/btn");
            Tap("ActivityRecharge(Clone)/RechargeButton");
            Assert.NotNull(GameObject.Find("VipShopMain(Clone)/goodsParent"));
            Assert.Null(GameObject.Find("Goods_5"));
        }
    }
}
