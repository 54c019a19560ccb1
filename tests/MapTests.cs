/*
 * Drives the main map through simulated taps and drags, and checks the map's visible state. Tap
 * sends a command and then runs frames so the UI can react. Some tests run against a local game
 * server, so that rewards and progress come back after a restart. The map tests cover star boxes,
 * the dressed pet, the guide-driven button box, the map wheel's drag and glide, and showing the
 * map again after another screen hid it.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Taps the object by name and then runs a number of frames. A frame count of 1 is used when a
    /// short-lived prompt must be read before it goes away.
    /// </summary>
    static void Tap(string name, int frames = 30)
    {
        Program.Command("tap", name);
        Engine.Run(frames);
    }

    /// <summary>
    /// Reads the text of the prompt popup that the game shows for a refused action.
    /// </summary>
    static string Prompt()
    {
        return GameObject.Find("PromptInfoBg").GetComponent<Text>().text;
    }

    [Fact]
    public void AStarBoxShowsItsRewardsAndStarsAndIsClaimedOnceWhenTheStarsAreEnough()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer())
        {
            GameHost.Boot();
            int golds = PlayerInfo.instance.playerData.playerGolds;
            Tap("BX1");
            // The box board shows the player's stars against the stars this box needs, here 7 and
            // 6, so the box can be claimed.
            Assert.Equal("7/6", GameObject.Find("MapBoxBoard(Clone)/starText").GetComponent<Text>().text);
            Assert.Equal("金币 x200", GameObject.Find("MapBoxBoard(Clone)/rewardParent/Reward_11").GetComponent<Text>().text);
            Tap("ReceiveButton");
            Assert.Equal(golds + 200, PlayerInfo.instance.playerData.playerGolds);
            // A second claim gives no more gold; it only shows the already-claimed prompt.
            Tap("ReceiveButton", 1);
            Assert.Equal("宝箱已领取", Prompt());
            Tap("MapBoxBoard(Clone)/CloseButton");

            // After the restart the box is still claimed, because the claim is read back from the
            // server and is not held only in local state.
            GameRestart.Run();
            GameHost.Boot();
            Tap("BX1");
            Tap("ReceiveButton", 1);
            Assert.Equal("宝箱已领取", Prompt());
            Tap("MapBoxBoard(Clone)/CloseButton");
            Tap("BX2");
            Tap("ReceiveButton", 1);
            // Box 2 needs more stars than the player has, so it is refused, and the gold stays at
            // its value after the one claim of 200.
            Assert.Equal("星星不足", Prompt());
            Assert.Equal(golds + 200, PlayerInfo.instance.playerData.playerGolds);
        }
    }

    [Fact]
    public void ThePlayersDressedPetStandsOnTheMapWithItsAnimation()
    {
        GameRestart.Run(true);
        GameHost.Boot();
        GameObject pet = GameObject.Find("MapJump/image/Pet_0_0(Clone)");
        Assert.NotNull(pet.GetComponent<PetAnmitionNew>());
        // The pet on the map has a PetAnmitionNew component that its prefab does not have, so the
        // map adds the component when it places the pet.
        Assert.Null(((GameObject)Resources.Load("Prefabs/Pet/Pet_0_0")).GetComponent<PetAnmitionNew>());
    }

    [Fact]
    public void TheCharacterButtonsGuideStepUnfoldsTheMapsButtonBox()
    {
        GameRestart.Run(true);
        // A player past the first three levels' guide: the map shows.
        for (int level = 1; level < 4; level++)
        {
            LevelRecordDataList.GetInstance().AddLevelBestRecordData(level, 2000, 3);
        }
        GameHost.Boot();
        // Before the guide reaches the character-button step, the map's button box stays folded,
        // so its SettingButton is not found.
        Assert.Null(GameObject.Find("CanvasMainMap/MapBox/SettingButton"));
        GuideDataManager.instance.JumpGuideStep(GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.ClickFunctionCharacter);
        // Setting the guide object for the ClickFunctionCharacter step is what unfolds the box.
        GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject, GameObject.Find("CanvasMainMap/MapName"), GuideDataManager.GuideType.MainGuide,
            (int)GuideDataManager.MainGuideStep.ClickFunctionCharacter);
        Assert.NotNull(GameObject.Find("CanvasMainMap/MapBox/SettingButton"));
    }

    [Fact]
    public void ADragOnTheMapTurnsTheWheelWithinTheLimitOfTheMaxLevelAndItGlidesOn()
    {
        GameRestart.Run(true);
        // Passed(45) gives the server player 45 cleared levels, and the wheel's limit comes from
        // that maximum level.
        using (GameHost.StartServer(GameHost.Passed(45)))
        {
            GameHost.Boot();
            MapRoller roller = GameObject.Find("mapRoller").GetComponent<MapRoller>();
            Program.Command("drag", "mapRoller 300,900 300,800");
            float released = roller.nowAngle.x;
            Engine.Run(30);
            // A downward drag turns the wheel to a negative angle. After release the wheel keeps
            // turning further for the next frames.
            Assert.True(released < 0 && roller.nowAngle.x < released);
            for (int i = 0; i < 4; i++)
            {
                Program.Command("drag", "mapRoller 300,1900 300,100");
                Engine.Run(60);
            }
            // Four long drags push well past the end, and the angle stops exactly at the -500
            // limit.
            Assert.Equal(-500f, roller.nowAngle.x);
            Program.Command("drag", "300,100 300,1900");
            // The reverse drag is checked before any frame runs, so the angle is still held at the
            // limit.
            Assert.Equal(-500f, roller.nowAngle.x);
        }
    }

    [Fact]
    public void TheSlideWheelEndsATapAndAFlickGlidesByItsLastMove()
    {
        GameRestart.Run(true);
        // Builds a Map_Slide by hand, giving it a canvas, a roller and a text, so its input
        // handling runs without the full map.
        Map_Slide slide = new GameObject("slide").AddComponent<Map_Slide>();
        (slide.canvas, slide.roller, slide.text) = (slide.gameObject.AddComponent<Canvas>(), slide.transform, new GameObject("text").AddComponent<Text>());
        Input.mousePosition = new Vector3(300, 900, 0);
        Input.SimulateMouseButton(0, true);
        Engine.Run(1);
        Input.SimulateMouseButton(0, false);
        Engine.Run(1);
        // A press and release with no movement counts as a tap and ends any drag.
        Assert.False(slide.isDrag);
        Input.SimulateMouseButton(0, true);
        Engine.Run(1);
        Input.mousePosition = new Vector3(300, 850, 0);
        Engine.Run(1);
        Input.mousePosition = new Vector3(300, 790, 0);
        Input.SimulateMouseButton(0, false);
        Engine.Run(200);
        // 110 pixels turn the wheel 5.5 degrees, and the last move of 60 pixels glides it 6 more.
        Assert.Equal(-11.5f, slide.nowAngle.x);
    }

    /// <summary>
    /// Leaving the map through a function screen hides its 3D scene, and the map button must bring
    /// back both the scene and the camera.
    /// </summary>
    [Fact]
    public void TheMapButtonShowsTheMapAgainAfterAScreenHidIt()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer(GameHost.Passed(40)))
        {
            GameHost.Boot();
            Tap("functionButtons_4");
            Assert.False(MainMap_Change.changeInstance.Sences3D.activeSelf);
            Tap("MapButton");
            Assert.True(MainMap_Change.changeInstance.Sences3D.activeSelf && Big_Map_Main.big_Map_Main.sakuraCamera.gameObject.activeSelf);
        }
    }
}
