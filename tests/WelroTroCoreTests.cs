/*
 * Unit tests for the save store, text list, bundle loader and string splitter, each test setting
 * up its own state before checking results.
 */
using UnityEngine;
using WelroTro;
using Xunit;

public class WelroTroCoreTests
{
    [Fact]
    public void SavedValuesSurviveARestart()
    {
        Engine.Reset();
        WelrotroSave.SetInt("LEVEL", 12);
        WelrotroSave.SetFloat("VOLUME", 0.5f);
        WelrotroSave.SetString("NAME", "玩家;1");
        // Reads after this reset must still return the values set before it, including non-ASCII
        // text containing ';'.
        Engine.Reset();
        Assert.Equal(12, WelrotroSave.GetInt("LEVEL"));
        Assert.Equal(0.5f, WelrotroSave.GetFloat("VOLUME"));
        Assert.Equal("玩家;1", WelrotroSave.GetString("NAME"));
        WelrotroSave.DeleteKey("LEVEL");
        Assert.False(WelrotroSave.HasKey("LEVEL"));
        // After DeleteAll and another reset, no key may remain.
        WelrotroSave.DeleteAll();
        Engine.Reset();
        Assert.False(WelrotroSave.HasKey("NAME"));
    }

    [Fact]
    public void TextsAreReadOnTheFirstGetString()
    {
        // Clearing the private static _instance field makes GetString build the list again,
        // covering the first-call path.
        typeof(WelrotroTextList).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        Assert.NotNull(WelrotroTextList.GetString("Update_Title"));
    }

    [Fact]
    public void ABundleFileInTheAssetsFolderLoads()
    {
        System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/assets");
        // LoadAssetBunld("Loaded") is expected to find this file by adding ".bytes.unity3d".
        System.IO.File.WriteAllText(Application.persistentDataPath + "/assets/Loaded.bytes.unity3d", "Loaded");
        Assert.True(WelrotroAssetBundleManager.LoadAssetBunld("Loaded"));
    }

    [Fact]
    public void StringSplitKeepsEmptyPiecesAndMultiCharSeparators()
    {
        // Adjacent separators yield an empty piece rather than being merged.
        Assert.Equal(new[] { "1", "", "3" }, StringUtil.StringSplit("1;;3", ";"));
        Assert.Equal(new[] { "a", "b" }, StringUtil.StringSplit("a||b", "||"));
        Assert.Equal(new[] { "abc" }, StringUtil.StringSplit("abc", ","));
    }
}
