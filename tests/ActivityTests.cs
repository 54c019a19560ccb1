using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;
using Xunit;

public class ActivityTests
{
    static void Tap(string name, int frames = 30)
    {
        Program.Command("tap", name);
        Engine.Run(frames);
    }

    static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    static string Prompt()
    {
        return Text("PromptInfoBg");
    }

    static bool Badge(string tab)
    {
        return GameObject.Find(tab + "(Clone)").GetComponent<ActivityGruopItem>().ReadTag.activeSelf;
    }

    static PlayerData Player
    {
        get { return PlayerInfo.instance.playerData; }
    }

    // A fresh start against the server (seed changed by edit), then the map's activity button (or the backpack).
    static IDisposable Open(Func<string, string> edit = null, string button = "ActivityButton")
    {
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
            Assert.Equal(new[] { "签到", "每日任务", "累计登录", "月卡", "充值有礼", "摇钱树", "成长计划", "公告", "道具礼包", "超值礼包" },
                group.groupItems.Select(t => t.Name.text));
            Assert.NotNull(GameObject.Find("ActivityHualunSmallPanel(Clone)"));
            Assert.False(group.leftTag.activeSelf);
            Assert.True(group.rightTag.activeSelf);
            (group.GetComponentInChildren<UIGridPanel>().transform as RectTransform).anchoredPosition = new Vector2(-2000, 0);
            Engine.Run(1);
            Assert.True(group.leftTag.activeSelf);
            Assert.False(group.rightTag.activeSelf);

            Assert.True(MainMap_Change.changeInstance.activityTag.gameObject.activeSelf);
            Tap("ActivityCenter(Clone)/CloseButton");
            Assert.Null(GameObject.Find("ActivityCenter(Clone)"));
            Assert.False(MainMap_Change.changeInstance.activityTag.gameObject.activeSelf);
            AssetResources.instance.ClearAssetGc();
            Assert.False(AssetResources.instance.bundleFiles.ContainsKey("activity/Activity"));
        }
    }

    [Fact]
    public void TheBackpackShowsTheGoodsOnlyAndABuyClosesIt()
    {
        using (Open(null, "BackPackButton"))
        {
            Assert.True(MainMap_Change.changeInstance.backPackTag.gameObject.activeSelf);
            Assert.Equal(new[] { "道具礼包" }, GameObject.Find("ActivityGroup").GetComponent<ActivityGroup>().groupItems.Select(t => t.Name.text));
            int diamonds = Player.playerDiamonds;
            Tap("ActivityShopSmallPanel(Clone)/btn", 1);
            Assert.Equal("购买成功", Prompt());
            Engine.Run(30);
            Assert.Equal(diamonds - 50, Player.playerDiamonds);
            Assert.Null(GameObject.Find("ActivityCenter(Clone)"));
        }
    }

    [Fact]
    public void ATabOpensItsPanelInPlaceOfTheOldAndItsBadgeFollowsTheDaySeen()
    {
        using (Open())
        {
            Tap("ActivityGroupDailyLoginItem(Clone)/btn");
            Tap("ActivityGroupMonthlyItem(Clone)/btn");
            Assert.Null(GameObject.Find("ActivityDailyLoginSmallPanel(Clone)"));
            Assert.NotNull(GameObject.Find("ActivityMonthlySmallPanel(Clone)"));

            Assert.True(Badge("ActivityGroupChengqiItem"));
            Tap("ActivityGroupChengqiItem(Clone)/btn");
            Assert.False(Badge("ActivityGroupChengqiItem"));
            Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), WelrotroSave.GetString("成长计划"));
            Tap("ActivityCenter(Clone)/CloseButton");
            Tap("ActivityButton");
            Assert.False(Badge("ActivityGroupChengqiItem"));
        }
    }
}
