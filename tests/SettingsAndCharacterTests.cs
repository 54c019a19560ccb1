using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using Xunit;

public class SettingsAndCharacterTests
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

    static void OpenSetting(string tab)
    {
        GameHost.Boot();
        Tap("BoxButton");
        Tap("SettingButton");
        Tap("TopButtons/" + tab);
    }

    [Fact]
    public void SettingsShowThePlayerKeepTheSwitchesAndTheBackKeyCloses()
    {
        GameRestart.Run(true);
        OpenSetting("Sound");
        Assert.True(MainMap_Change.changeInstance.bigmapminyesorno);
        Program.Command("set", "MusicSlider 0.3");
        Tap("ObjSound/MessageNormal");
        Assert.NotNull(GameObject.Find("ObjSound/MessageCheck"));
        Tap("TopButtons/User");
        Assert.Null(GameObject.Find("ObjSound"));
        Assert.Equal("用户ID: " + PlayerInfo.instance.playerData.playerID, Text("ObjUser/PlayerID"));
        Program.Command("key", "Escape");
        Engine.Run(2);
        Assert.Null(GameObject.Find("Setting(Clone)"));
        Assert.False(MainMap_Change.changeInstance.bigmapminyesorno);
        Program.Command("quit", string.Empty);
        Engine.Run(1);

        GameRestart.Run();
        OpenSetting("Sound");
        Assert.Equal(0.3f, GameObject.Find("MusicSlider").GetComponent<Slider>().value);
        Assert.Equal(1, PlayerInfo.instance.playerData.playerNotifiy);
        Assert.NotNull(GameObject.Find("ObjSound/MessageCheck"));
    }

    [Fact]
    public void ACodeIsRedeemedOnceOnTheServerAndTheLocalTableRefusesAnUnknownOne()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer())
        {
            OpenSetting("User");
            int golds = PlayerInfo.instance.playerData.playerGolds;
            Tap("ChangeButton");
            Program.Command("set", "input LINES2026");
            Tap("AwardButton");
            Assert.Equal(golds + 300, PlayerInfo.instance.playerData.playerGolds);
            Assert.Equal("金币 x300", Text("AwardPanel/Award_11"));
            Tap("ChangeButton");
            Program.Command("set", "input LINES2026");
            Tap("AwardButton", 1);
            Assert.Equal("兑换码已使用", Text("PromptInfoBg"));
            Engine.Run(60);

            Program.Command("set", "CodeBox/Setting NOPE");
            Tap("CodeBox/OKButton", 1);
            Assert.Equal("无效的兑换码！", Text("PromptInfoBg"));
            Program.Command("set", "CodeBox/Setting WELCOME2024");
            Tap("CodeBox/OKButton");
            Assert.Equal("x5", Text("兑换码奖励弹出框(Clone)/Shumu1"));
            Assert.Null(GameObject.Find("CodeBox"));
        }
    }
}
