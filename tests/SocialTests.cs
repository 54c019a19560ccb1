using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using Xunit;

public class SocialTests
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

    static int Rows(string grid)
    {
        return GameObject.Find(grid).transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
    }

    static void OpenMail(int id)
    {
        Press(Object.FindObjectsOfType<MailItem>().First(m => m.data != null && m.data.Item_ID == id).btn);
    }

    // The map's button box unfolded, as on the character guide step.
    static void BootAndUnfold()
    {
        GameHost.Boot();
        GameObject.Find("CanvasMainMap/MapBox").GetComponent<MainMapBoxAnimation>().ShowButtons();
    }

    [Fact]
    public void TheMailPanelListsReadsAndClaimsSystemMailAndARefusedClaimCreditsNothing()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer(s => s.Replace("\"attachment\": [] }", "\"attachment\": [] },\n    { \"id\": 3, \"senderID\": \"系统\", \"mailTitle\": \"补偿\", \"mailContent\": \"金币\", \"createTime\": \"2026-01-02 08:00:00\", \"mailStatus\": 1, \"attachment\": [ { \"propID\": 11, \"propNum\": 100 } ] }")))
        {
            BootAndUnfold();
            PlayerData player = PlayerInfo.instance.playerData;
            Tap("MailButton");
            Assert.True(MainMap_Change.changeInstance.bigmapminyesorno);
            Assert.NotNull(GameObject.Find("SystemTab/SystemMailRedTag"));
            Assert.NotNull(GameObject.Find("FriendTab/FriendMailRedTag"));
            Assert.Equal(3, Rows("SystemGridPanel/Grid"));
            Tap("SystemGridPanel/Grid/MailItem(Clone)");
            Assert.Equal("欢迎来到游戏！", Text("MailNormalOpenPanel(Clone)/Content"));
            Tap("MailNormalOpenPanel(Clone)/CloseButton");

            OpenMail(2);
            Assert.Equal("钻石 x20 锤子 x1", Text("MailAttachmentOpenPanel(Clone)/Attachment"));
            int diamonds = player.playerDiamonds;
            Tap("GetAttachBtn");
            Assert.Equal(diamonds + 20, player.playerDiamonds);
            Assert.Null(GameObject.Find("MailAttachmentOpenPanel(Clone)"));
            Assert.Equal(2, Rows("SystemGridPanel/Grid"));

            // Mail 3 claimed elsewhere while its reader is open: the server refuses and nothing is credited.
            OpenMail(3);
            LinesGameHttpByPhp.GetInstance().GetMailAttachByPHP(null, 3);
            Engine.Run(10);
            int golds = player.playerGolds;
            Tap("GetAttachBtn");
            Assert.Equal(golds, player.playerGolds);
            Tap("MailAttachmentOpenPanel(Clone)/CloseButton");

            Tap("GetAllMailButton");
            Tap("DeleteAllMailButton");
            Assert.Equal(0, Rows("SystemGridPanel/Grid"));
            Assert.Null(GameObject.Find("SystemTab/SystemMailRedTag"));
            Tap("MailPanel(Clone)/CloseButton");
            Assert.Null(GameObject.Find("MailPanel(Clone)"));
            Assert.False(MainMap_Change.changeInstance.bigmapminyesorno);
        }
    }

    static FriendMailItem FriendMail(int id)
    {
        return Object.FindObjectsOfType<FriendMailItem>().First(m => m.data != null && m.data.Item_ID == id);
    }

    static void Press(Button button)
    {
        button.onClick.Invoke();
        Engine.Run(30);
    }

    [Fact]
    public void FriendMailIsListedIgnoredAgreedToAndItsEnergyReceivedOneByOneAndAllAtOnce()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer(s => s.Replace("\"mailContent\": \"向你索要1点体力\" }", "\"mailContent\": \"向你索要1点体力\" },\n" +
            "{ \"id\": 3, \"senderSuid\": 1000000003, \"friendType\": 1, \"mailContent\": \"送你1点体力\" }, { \"id\": 4, \"senderSuid\": 1000000002, \"friendType\": 1, \"mailContent\": \"送你1点体力\" },\n" +
            "{ \"id\": 5, \"senderSuid\": 1000000003, \"friendType\": 2, \"mailContent\": \"向你索要1点体力\" }")))
        {
            BootAndUnfold();
            PlayerData player = PlayerInfo.instance.playerData;
            int energy = player.playerRemainEnergy;
            Tap("MailButton");
            Tap("FriendTab");
            Assert.Equal(5, Rows("FriderGridPanel/Grid"));
            Assert.Null(GameObject.Find("SystemGridPanel"));
            FriendMailItem first = FriendMail(1);
            Assert.Equal("小红", first.Name.text);
            Assert.False(first.AgreeBtn.gameObject.activeSelf);
            Press(first.GetBtn);
            Assert.Equal(energy + 1, player.playerRemainEnergy);
            Press(FriendMail(2).AgreeBtn);
            Press(FriendMail(5).IgnoreBtn);
            Assert.Equal(2, Rows("FriderGridPanel/Grid"));
            Tap("GetAllEnergyButton");
            Assert.Equal(energy + 3, player.playerRemainEnergy);
            Assert.Equal(0, Rows("FriderGridPanel/Grid"));
            Assert.Null(GameObject.Find("FriendTab/FriendMailRedTag"));
        }
    }
}
