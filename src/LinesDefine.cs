/// <summary>
/// Game-wide settings kept as public static fields: state and connection flags, a 9 by 9 board
/// size, combo levels, item skill and block IDs, distance and block size, animation speed, currency
/// kinds, and channel and upload settings. None is const or readonly, so any code can change a
/// value at run time and every reader sees it. Where an int is used, 1 and 0 stand for true and
/// false.
/// </summary>
public static class LinesDefine
{
    public static int GameState;
    public static bool IsConnnet;
    public static bool IsCheatVersion;
    public static int MAP_SIZE_X = 9;
    public static int MAP_SIZE_Y = 9;
    public static int COMBO_LEVEL_1 = 6;
    public static int COMBO_LEVEL_2 = 9;
    public static int COMBO_LEVEL_3 = 12;
    public static int COMBO_COE_3 = 4;
    public static int ITEM_SKILL_CUT = 2;
    public static int ITEM_SKILL_SHUFFLE = 3;
    public static int ITEM_SKILL_FULL_PET_SKILL = 4;
    public static int BOX_BLOCK_ID = 30;
    public static int DIAMOND_BLOCK_ID = 31;
    public static float DistanceLimit = 0.5f;
    public static float BLOCK_SIZE = 0.834f;
    public static float GAME_ANIMATION_SPEED = 1.0f;
    public static int BIG_MAP_NUMBER = 3;

    public enum CURRENCY_TYPE
    {
        GOLDS,
        DIAMONDS,
        GERMS,
        VIRUS
    }
    public static int IsPayChoose = 0;
    public static bool isChannelVersion = false;
    public static int LINE_INT_BOOL_TRUE = 1;
    public static int LINE_INT_BOOL_FALSE = 0;
    public static int WeiBoChannelId = 10961003;
    public static string WeiBoUpLoadUrlPic = "https://api.weibo.example/2/statuses/upload.json";
    public static string WeiBoUpLoadUrlText = "https://api.weibo.example/2/statuses/upload_url_text.json";
}
