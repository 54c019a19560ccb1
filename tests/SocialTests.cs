/*
 * Drives the game's social features end to end on a headless engine: mail, friend mail, the
 * friend, recommend and invite lists, inbox messages, friends' heads on the map, the fail board's
 * rank board and the saved avatar cache. Most tests reset state with GameRestart.Run and start a
 * local server whose seed JSON they edit with a plain string Replace. They then boot, tap UI
 * objects by path and assert on player data and on the active rows. Each input is followed by a
 * fixed run of frames, so panel updates and server replies land before the next assert. Singletons
 * outlive a test, so the avatar tests rebuild PlayerIconManager through reflection to act like an
 * app restart.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using Xunit;

public class SocialTests
{
    /// <summary>
    /// Sends the tap through the program's command channel, then runs 30 frames by default so
    /// replies and animations finish first; callers pass 60 where a scene loads.
    /// </summary>
    static void Tap(string name, int frames = 30)
    {
        Program.Command("tap", name);
        Engine.Run(frames);
    }

    static string Text(string path)
    {
        // Throws if the path is not found or carries no Text, so a missing panel fails here rather
        // than at the assert.
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    static int Rows(string grid)
    {
        // Counts only direct children of the grid with activeSelf set, so rows the panel has
        // hidden are not counted; three mails shown beside one hidden row gives 3.
        return GameObject.Find(grid).transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
    }

    static void OpenMail(int id)
    {
        // Skips rows whose data is null and picks the first whose Item_ID matches; First throws if
        // no row matches, which fails the test.
        Press(Object.FindObjectsOfType<MailItem>().First(m => m.data != null && m.data.Item_ID == id).btn);
    }

    // The map's button box unfolded, as on the character guide step.
    static void BootAndUnfold()
    {
        GameHost.Boot();
        // GameObject.Find only finds active objects, so the box is unfolded first to make buttons
        // such as MailButton and FriendButton reachable by later taps.
        GameObject.Find("CanvasMainMap/MapBox").GetComponent<MainMapBoxAnimation>().ShowButtons();
    }

    [Fact]
    public void TheMailPanelListsReadsAndClaimsSystemMailAndARefusedClaimCreditsNothing()
    {
        GameRestart.Run(true);
        // Inserts a third system mail, id 3, with one attachment of prop 11 times 100, right after
        // the seed's mail whose attachment list is empty.
        using (GameHost.StartServer(s => s.Replace("\"attachment\": [] }", "\"attachment\": [] },\n    { \"id\": 3, \"senderID\": \"系统\", \"mailTitle\": \"补偿\", \"mailContent\": \"金币\", \"createTime\": \"2026-01-02 08:00:00\", \"mailStatus\": 1, \"attachment\": [ { \"propID\": 11, \"propNum\": 100 } ] }")))
        {
            BootAndUnfold();
            PlayerData player = PlayerInfo.instance.playerData;
            // The read tag on the map's mail button is expected to show before the panel has ever
            // been opened.
            Assert.NotNull(GameObject.Find("MailButton/ReadTag"));
            Tap("MailButton");
            // The flag is set while the mail panel is open and is asserted false again once it
            // closes.
            Assert.True(MainMap_Change.changeInstance.bigmapminyesorno);
            Assert.NotNull(GameObject.Find("SystemTab/SystemMailRedTag"));
            Assert.NotNull(GameObject.Find("FriendTab/FriendMailRedTag"));
            // Three system rows: the seed's two mails and the inserted mail 3.
            Assert.Equal(3, Rows("SystemGridPanel/Grid"));
            // A path that several clones match resolves to one row; the test expects it to be the
            // plain mail without attachments.
            Tap("SystemGridPanel/Grid/MailItem(Clone)");
            Assert.Equal("欢迎来到游戏！", Text("MailNormalOpenPanel(Clone)/Content"));
            Tap("MailNormalOpenPanel(Clone)/CloseButton");

            // Mail 2 has attachments, so it opens the attachment reader rather than the plain one.
            OpenMail(2);
            Assert.Equal("钻石 x20 锤子 x1", Text("MailAttachmentOpenPanel(Clone)/Attachment"));
            int diamonds = player.playerDiamonds;
            Tap("GetAttachBtn");
            // Claiming credits exactly 20 diamonds, closes the reader and removes the row, so 3
            // rows become 2.
            Assert.Equal(diamonds + 20, player.playerDiamonds);
            Assert.Null(GameObject.Find("MailAttachmentOpenPanel(Clone)"));
            Assert.Equal(2, Rows("SystemGridPanel/Grid"));

            // Mail 3 claimed elsewhere while its reader is open: the server refuses and nothing is credited.
            OpenMail(3);
            // Claims mail 3 straight through the HTTP layer with a null callback while its reader
            // stays open, so the reader's own claim that follows is the one the server refuses.
            LinesGameHttpByPhp.GetInstance().GetMailAttachByPHP(null, 3);
            // Ten frames let that first claim's reply arrive before the gold count is taken.
            Engine.Run(10);
            int golds = player.playerGolds;
            Tap("GetAttachBtn");
            Assert.Equal(golds, player.playerGolds);
            Tap("MailAttachmentOpenPanel(Clone)/CloseButton");

            // Claim-all must run before delete-all for the grid to end empty and the system red
            // tag to clear.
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
        // Returns the matching friend-mail row itself so tests can reach its labels and buttons;
        // throws if no row carries that id.
        return Object.FindObjectsOfType<FriendMailItem>().First(m => m.data != null && m.data.Item_ID == id);
    }

    static void Press(Button button)
    {
        // Calls the click listeners directly, without a pointer event, then waits 30 frames like
        // Tap.
        button.onClick.Invoke();
        Engine.Run(30);
    }

    [Fact]
    public void FriendMailIsListedIgnoredAgreedToAndItsEnergyReceivedOneByOneAndAllAtOnce()
    {
        GameRestart.Run(true);
        // Adds four friend mails after the seed's request mail: gifts 3 and 4 and a request 5 from
        // known senders, and gift 6 from sender 1000000009.
        using (GameHost.StartServer(s => s.Replace("\"mailContent\": \"向你索要1点体力\" }", "\"mailContent\": \"向你索要1点体力\" },\n" +
            "{ \"id\": 3, \"senderSuid\": 1000000003, \"friendType\": 1, \"mailContent\": \"送你1点体力\" }, { \"id\": 4, \"senderSuid\": 1000000002, \"friendType\": 1, \"mailContent\": \"送你1点体力\" },\n" +
            "{ \"id\": 5, \"senderSuid\": 1000000003, \"friendType\": 2, \"mailContent\": \"向你索要1点体力\" }, { \"id\": 6, \"senderSuid\": 1000000009, \"friendType\": 1, \"mailContent\": \"送你1点体力\" }")))
        {
            BootAndUnfold();
            PlayerData player = PlayerInfo.instance.playerData;
            int energy = player.playerRemainEnergy;
            Tap("MailButton");
            Tap("FriendTab");
            // Five active rows are expected in the friend grid once the friend tab is chosen.
            Assert.Equal(5, Rows("FriderGridPanel/Grid"));
            // Choosing the friend tab removes the system grid, so Find no longer sees it.
            Assert.Null(GameObject.Find("SystemGridPanel"));
            FriendMailItem first = FriendMail(1);
            Assert.Equal("小红", first.Name.text);
            // Mail 1 is a gift: its agree button is hidden and receiving it through GetBtn adds
            // one energy.
            Assert.False(first.AgreeBtn.gameObject.activeSelf);
            Press(first.GetBtn);
            Assert.Equal(energy + 1, player.playerRemainEnergy);
            // Agreeing to request 2 removes it; with gift 1 already taken, 5 rows become 3.
            Press(FriendMail(2).AgreeBtn);
            Assert.Equal(3, Rows("FriderGridPanel/Grid"));
            // Only the friends' gifts shown: the request stays and a stranger's mail 6 gives nothing.
            Tap("GetAllEnergyButton");
            // Get-all takes gifts 3 and 4, one each, so energy is the starting value plus 1 from
            // mail 1 plus 2.
            Assert.Equal(energy + 3, player.playerRemainEnergy);
            Press(FriendMail(5).IgnoreBtn);
            // Ignoring request 5 removes the last row, which also clears the friend red tag.
            Assert.Equal(0, Rows("FriderGridPanel/Grid"));
            Assert.Null(GameObject.Find("FriendTab/FriendMailRedTag"));
        }
    }

    static T[] Shown<T>(string grid) where T : Component
    {
        // GetComponentsInChildren returns components in hierarchy order, which the tests use as
        // row order; the filter keeps only objects with activeSelf set.
        return GameObject.Find(grid).GetComponentsInChildren<T>().Where(c => c.gameObject.activeSelf).ToArray();
    }

    [Fact]
    public void MapSocialListsFriendsAddsOneByIdAsksForHelpAndGiftsWhileCountsLastAndShowsRecommendedAndInvitedPlayers()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer())
        {
            BootAndUnfold();
            PlayerData player = PlayerInfo.instance.playerData;
            Tap("FriendButton");
            Tap("FriendListButton");
            // The seed's two friends are expected in this order.
            Assert.Equal(new[] { "小红", "小明" }, Shown<FriendOnes>("FriendList/Grid").Select(f => f.playerName.text));
            Assert.Equal(3, player.seekHelpFriendNum);
            // A button whose handler throws (an id that is no number) is logged and the game goes on.
            Program.Command("set", "FriendList/inputField abc");
            Tap("AddFriendButton");
            // A numeric id is accepted after the failed attempt; the added friend appears as the
            // third row with level 12.
            Program.Command("set", "FriendList/inputField 10005");
            Tap("AddFriendButton");
            Assert.Equal(3, Shown<FriendOnes>("FriendList/Grid").Length);
            Assert.Equal("level:12", Shown<FriendOnes>("FriendList/Grid")[2].levelID.text);

            // Three help requests use up the count of 3 shown above; the fourth only opens the
            // OneBtnBox prompt.
            for (int i = 0; i < 3; i++)
            {
                Tap("FriendList/Grid/FriendOnes(Clone)/HelpButton");
            }
            Assert.Equal(0, player.seekHelpFriendNum);
            Tap("FriendList/Grid/FriendOnes(Clone)/HelpButton");
            Assert.Equal("次数已用尽!", Text("OneBtnBox"));
            Tap("OneBtnBox/OkBtn");
            // Asking for energy lowers requestFriendNum to 2.
            Tap("FriendList/Grid/FriendOnes(Clone)/RequestButton");
            Assert.Equal(2, player.requestFriendNum);
            // A negative count makes the next request show the network prompt instead of sending.
            player.requestFriendNum = -1;
            Tap("FriendList/Grid/FriendOnes(Clone)/RequestButton");
            Assert.Equal("请链接网络!", Text("OneBtnBox"));
            Tap("OneBtnBox/OkBtn");

            Tap("RecommendButton");
            // Exactly one recommended player is shown, the one with id 10004.
            Assert.Equal("请求添加playerID:10004为好友", Shown<RecommendFriendOnes>("ScrollGril").Single().promptInfo.text);
            Tap("ScrollGril/ScrollCell(Clone)/InviteFriendButton");
            Tap("FriendList/ReloadButton");
            // Inviting the recommended player and then reloading grows the friend list from 3 to
            // 4.
            Assert.Equal(4, Shown<FriendOnes>("FriendList/Grid").Length);

            Tap("InviteFriendListButton");
            InviteFriendOnes[] invited = Shown<InviteFriendOnes>("InviteFriendList/Grid");
            // Row 1 has reached two of its three reward conditions; row 0 has not reached its
            // first.
            Assert.Equal(new[] { "30关", "60关", "未完成" }, new[] { invited[1].reward0, invited[1].reward1, invited[1].reward2 }.Select(r => r.condition.text));
            Assert.Equal("未完成", invited[0].reward0.condition.text);
        }
    }

    static MessageOnes Message(int type)
    {
        // Matches on the numeric messageType of the first active row; First throws if no row has
        // that type.
        return Shown<MessageOnes>("MessageList/Grid").First(m => (int)m.messageData.messageType == type);
    }

    [Fact]
    public void TheInboxIsMarkedReadAndItsGiftsRequestsAndHelpAreAnsweredOnRecycledRowsThatKeepNothingOld()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer())
        {
            BootAndUnfold();
            PlayerData player = PlayerInfo.instance.playerData;
            int energy = player.playerRemainEnergy;
            Tap("FriendButton");
            Tap("MessageListButton");
            Assert.Equal(4, Shown<MessageOnes>("MessageList/Grid").Length);
            // Pressing the type 0 row's give part also marks the inbox read, setting newMessageNum
            // to 0.
            Press(Message(0).giveTrans);
            Assert.Equal(0, WelroTro.HttpCommand.Data.HttpMessageDataList.GetInstance().newMessageNum);
            // Taking the type 2 row's reward adds one energy and removes rows, leaving two.
            Press(Message(2).rewardTrans);
            Assert.Equal(energy + 1, player.playerRemainEnergy);
            MessageOnes[] rows = Shown<MessageOnes>("MessageList/Grid");
            Assert.Equal(2, rows.Length);
            Assert.Equal("小雨", rows[1].playerName.text);
            // The second row is a reused row, and its content label must come back empty rather
            // than keep old text.
            Assert.Equal(string.Empty, rows[1].content.text);

            // Answering the help opens the level dialog as a help level and lowers helpFriendNum
            // to 2.
            Press(Message(1).helpTrans);
            Assert.Equal(WelroTro.Data.Customs.CustomsDataList.LEVEL_TYPE.HELP_LEVEL, GameObject.Find("Canvas/NewCheckpointDialogPrefabs(Clone)").GetComponent<NewCheckpointDialog>().levelType);
            Assert.Equal(2, player.helpFriendNum);
            Tap("NewCheckpointDialogPrefabs(Clone)/CloseButton");
            // After Yes the help-again part of the same message shows; Ignore then removes the
            // message.
            Press(Message(1).helpType.Find("YesButton").GetComponent<Button>());
            Assert.True(Message(1).helpAgainTrans.gameObject.activeSelf);
            Press(Message(1).helpType.Find("IgnoreButton").GetComponent<Button>());
            // The rows array was taken before these presses; its first element is a reused row now
            // showing the entry that was second, with the help part hidden.
            Assert.Equal("小雨", rows[0].playerName.text);
            Assert.False(rows[0].helpType.gameObject.activeSelf);
            Press(rows[0].sureBtn);
            Assert.Empty(Shown<MessageOnes>("MessageList/Grid"));

            Tap("FriendListButton");
            // Three friends are expected after the inbox actions.
            Assert.Equal(3, Shown<FriendOnes>("FriendList/Grid").Length);
        }
    }

    [Fact]
    public void AHelpCountsForItsOneBattleAndALaterWinOfALevelFromTheMapIsANormalOne()
    {
        GameRestart.Run(true);
        // Moves the help message's level from 2 to 3, so the help battle and the later map battle
        // are the same level.
        using (GameHost.StartServer(s => s.Replace("\"levelID\": 2 }", "\"levelID\": 3 }")))
        {
            BootAndUnfold();
            Tap("FriendButton");
            Tap("MessageListButton");
            Press(Message(1).helpTrans);
            // Sixty frames cover the battle scene load; the same wait follows the map's start
            // button.
            Tap("NewCheckpointDialogPrefabs(Clone)/StartButton", 60);
            AroundBattleTests.Win(BlockManager.GetBlockManager().battleLogic);
            Tap("CloseButton");
            GameHost.TapLevel(3);
            Tap("StartButton", 60);
            AroundBattleTests.Win(BlockManager.GetBlockManager().battleLogic);
            Tap("CloseButton");
            Tap("MessageList/ReloadButton");
            // Only the help battle counts: helpNum is 1 after two wins of level 3.
            Assert.Equal(1, Message(1).messageData.messageHelp.helpNum);
        }
    }

    [Fact]
    public void FriendsHeadsStandOnTheLevelTheyReachedAndATapListsTheFriendsThere()
    {
        GameRestart.Run(true);
        // Moves both friends' reached levels, 2 and 5, to 6, so one board at level 6 holds both
        // heads and none stands on level 2.
        using (GameHost.StartServer(s => s.Replace("\"level\": 2,", "\"level\": 6,").Replace("\"level\": 5,", "\"level\": 6,")))
        {
            GameHost.Boot();
            Assert.Null(GameObject.Find("MapScene/2/HeadBoard1(Clone)"));
            HeadBoard head = GameObject.Find("MapScene/6/HeadBoard1(Clone)").GetComponent<HeadBoard>();
            Assert.Equal("1000000002", head.suid);
            // A width of 180 is what the downloaded avatar sprite is expected to have; the avatar
            // tests check the same width.
            Assert.Equal(180, head.GetComponentInChildren<SpriteRenderer>().sprite.rect.width);
            Tap("6/HeadBoard1(Clone)/HeadBoardIcon");
            HeadInfoItem[] items = GameObject.Find("CanvasMainMap/HeadInfo2(Clone)").GetComponentsInChildren<HeadInfoItem>();
            // Each entry joins Index, Name and Num text, such as rank "1.", a name, then the count
            // 12.
            Assert.Equal(new[] { "1.小红12", "2.小明4" }, items.Select(i => i.Index.text + i.Name.text + i.Num.text));
            // isClickHead stays set while the head list is open and is cleared by its close
            // button.
            Assert.True(HeadInfoManager.Instance.isClickHead);
            Tap("HeadInfo2(Clone)/CloseButton");
            Assert.False(HeadInfoManager.Instance.isClickHead);
            Assert.Null(GameObject.Find("HeadInfo2(Clone)"));
        }
    }

    static string[] RankNames(string parent)
    {
        // Joins each shown row's rank and name, as "1" plus a name, in hierarchy order.
        return Shown<RankItem>(parent).Select(r => r.Rank.text + r.Name.text).ToArray();
    }

    [Fact]
    public void TheFailBoardsRankBoardShowsTheLevelsFriendAndCountryRanksWithThePlayersOwn()
    {
        GameRestart.Run(true);
        // 小雨 added as a friend in the game stays in the country rank.
        using (GameHost.StartServer(s => s.Replace("\"petNum\": 1, \"levels\"", "\"petNum\": 1, \"friend\": true, \"levels\"")))
        {
            BattleLogic logic = GameHost.EnterBattle(4);
            // One move left, so the two-cell drag spends it and the give-up button leads to the
            // fail board with its rank board.
            logic.levelMoves = 1;
            GameHost.Drag(GameHost.LongestChain().Take(2).ToArray());
            Tap("GiveUpButton", 60);
            Assert.Equal(new[] { "1小红", "2玩家10001" }, RankNames("RankBoard/ObjFriend/FriendItemParent"));
            // The player's own rank shows as 2 on the friend tab; the country tab removes the
            // friend list and that own-rank label.
            Assert.Equal("2", Text("RankBoard/rank"));
            Tap("RankBoard/CountryTab");
            Assert.Null(GameObject.Find("RankBoard/ObjFriend"));
            Assert.Equal(new[] { "1阿飞", "2小雨", "3小红", "4玩家10001" }, RankNames("RankBoard/ObjCountry/CountryItemParent"));
            Assert.Null(GameObject.Find("RankBoard/rank"));
        }
    }

    [Fact]
    public void MyRankListGivesNoEntryForAPlayerNotInIt()
    {
        // Feeds the rank callback directly with a one-entry list, so no server or boot is needed.
        LinesGameHttpByPhp.GetInstance().GetMyRankByPHPCallBack(true, "{\"ranks\": [{\"user\": {\"id\": 1000000002, \"name\": \"小红\", \"avatar_large\": \"\"}, \"score\": \"5004200\"}]}", null);
        Assert.Equal("小红", FriendDataList.GetInstance().GetMyRankDataBySUID(1000000002).Item_Name);
        // A suid missing from the list gives null, not an empty entry.
        Assert.Null(FriendDataList.GetInstance().GetMyRankDataBySUID(1000000001));
    }

    static PlayerIconManager IconsAfterRestart()
    {
        // Clears the private static instance so the next GetInstance builds a fresh manager that
        // reloads the saved list, as after a restart.
        typeof(PlayerIconManager).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        return PlayerIconManager.GetInstance();
    }

    [Fact]
    public void AvatarsAreDownloadedOnceKeptAtMostFiveHundredAndTheSavedListReloads()
    {
        GameRestart.Run(true);
        // Saves 500 entries p0 to p499, each as id, url and two 0 flags, separated by semicolons.
        WelroTro.WelrotroSave.SetString("SOCIAL_HEAD_SAVE", string.Join(";", Enumerable.Range(0, 500).Select(i => "p" + i + ",http://tva1.sinaimg.cn/avatar/p" + i + ".png,0,0")), true);
        IconsAfterRestart();
        using (GameHost.StartServer())
        {
            BootAndUnfold();
            Tap("MailButton");
            Tap("FriendTab");
            // The first open downloads friend mail 1's avatar; the second open shows it again
            // after the panel was closed.
            Assert.Equal(180, FriendMail(1).Icon.image.sprite.rect.width);
            Tap("MailPanel(Clone)/CloseButton");
            Tap("MailButton");
            Tap("FriendTab");
            Assert.Equal(180, FriendMail(1).Icon.image.sprite.rect.width);
        }
        PlayerIconManager icons = IconsAfterRestart();
        // Two new ids were added to a full list of 500, so the two oldest, p0 and p1, were
        // dropped: 500 + 2 - 2 = 500, with p2 first and the friend at 498.
        Assert.Equal(500, icons.list.Count);
        Assert.Equal(new[] { "p2", "1000000002" }, new[] { icons.list[0].playerID, icons.list[498].playerID });
        // The new entry is marked downloaded and its file is expected under persistentDataPath at
        // exactly this path.
        Assert.Equal(LinesDefine.LINE_INT_BOOL_TRUE, icons.list[498].iconHasDownLoad);
        Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/1000000002.png "));
    }

    static System.Collections.IEnumerator NextFrame(System.Action then)
    {
        // Waits one frame, then runs the action; used to ask for a second avatar a frame after the
        // first.
        yield return null;
        then();
    }

    [Fact]
    public void AnAvatarStillLoadingWhenAnotherIsSavedLoadsAfterARestart()
    {
        GameRestart.Run(true);
        IconsAfterRestart();
        using (GameHost.StartServer())
        {
            GameHost.Boot();
            // p2 is asked for a frame later, so p1's save finds it still loading; then the app restarts.
            WelroTro.WelrotroEngineOld.instancer.StartCoroutine(NextFrame(() => PlayerIconManager.GetInstance().GetPlayerIcon("p2", "http://tva1.sinaimg.cn/avatar/p2.png", null)));
            PlayerIconManager.GetInstance().GetPlayerIcon("p1", "http://tva1.sinaimg.cn/avatar/p1.png", null);
            // One frame lets p1's request proceed while p2's is still loading, before the reboot.
            Engine.Run(1);
            GameHost.Boot();
            bool shown = false;
            // The rebuilt manager must still fetch p2, and the callback reports success within two
            // frames.
            IconsAfterRestart().GetPlayerIcon("p2", "http://tva1.sinaimg.cn/avatar/p2.png", (ok, sprite) => shown = ok);
            Engine.Run(2);
            Assert.True(shown);
        }
    }

    [Fact]
    public void AnAvatarArrivingForAnIconWithoutImageLeavesItsEntryFreeForTheNextRequest()
    {
        GameRestart.Run(true);
        IconsAfterRestart();
        using (GameHost.StartServer())
        {
            GameHost.Boot();
            // The icon object has no Image; its avatar still arrives and must leave p1's entry
            // usable for the next request.
            new GameObject("icon").AddComponent<PlayerIcon>().ShowPlayerIcon("p1", "http://tva1.sinaimg.cn/avatar/p1.png");
            Engine.Run(2);
            bool shown = false;
            PlayerIconManager.GetInstance().GetPlayerIcon("p1", "http://tva1.sinaimg.cn/avatar/p1.png", (ok, sprite) => shown = ok);
            Engine.Run(2);
            Assert.True(shown);
        }
    }
}
