/*
 * Holds the build-time native settings: the Android-native and TalkingData switches, the platform
 * type enum, the app keys, and the channel ID that NativeManager passes to TalkingDataGA.OnStart.
 */
using System;
using UnityEngine;


/// <summary>
/// 游戏调用 native 层平台功能
/// </summary>
public class NativeConstant
{
    public const bool isOpenAndroidNative = true;

    public const bool isOpenTalkingData = true;

    /**
     * native子游戏类型 为了区分不同的Native，以及标识对应不同的平台
     */
    public enum NativeType
    {
        TYPE_SINA_GAME = 0,       //新浪游戏

    }

    public const NativeConstant.NativeType nativeType = NativeType.TYPE_SINA_GAME;

    public const string appKey = "YOUR_APP_KEY";

    public const string adAppKey = "YOUR_AD_APP_KEY";

    public static String channelId = "新浪";
}
