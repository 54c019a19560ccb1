/*
 * Sends analytics events through TalkingDataGA.OnEvent, building a parameter dictionary for each
 * call. One lazily created instance serves all callers through getInstance, and the static strings
 * are event names that callers pass in. Most helpers attach the highest open level from
 * LevelRecordDataList as a string. Several also add the level of the character with ID 0 as role
 * when that character exists. Item and copy-battle events fold the item or level ID into the event
 * name.
 */
using UnityEngine;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Customs;
public class TalkDataManager
{
    /// <summary>
    /// Public and settable, so code outside getInstance can replace or reset the shared instance.
    /// </summary>
    public static TalkDataManager _instance = null;
    
    /// <summary>
    /// Event names passed to the helpers below. The string value, not the field name, is what is
    /// sent, so ClickExchange sends ClickExchanges. The fields are not readonly, so any
    /// reassignment changes the name for every caller.
    /// </summary>
    public static string ShowOffShare = "ShowOffShare";
    public static string ShowOffShareEvent = "ShowOffShareEvent";
    public static string colorEggShare = "colorEggShare";        
    public static string colorEggShareEvent = "colorEggShareEvent";        
    public static string ShowOff = "ShowOff";    
    public static string ShowOffEvent = "ShowOffEvent";
    public static string colorEgg = "colorEgg";        
    public static string colorEggEvent = "colorEggEvent";        
    public static string ShowOffFirst = "ShowOffFirst";
    public static string ShowOffFirstEvent = "ShowOffFirstEvent";
    public static string ShowTranscend = "ShowTranscend";
    public static string ShowTranscendEvent = "ShowTranscendEvent";
    public static string ShowOffFirstShare = "ShowOffFirstShare";
    public static string ShowOffFirstShareEvent = "ShowOffFirstShareEvent";
    public static string ShowTranscendShare = "ShowTranscendShare";
    public static string ShowTranscendShareEvent = "ShowTranscendShareEvent";
	public static string ClickEnergy = "ClickEnergy";
    public static string ClickDiamonds = "ClickDiamonds";
    public static string ClickGold = "ClickGold";
    public static string ClickShop = "ClickShop";
    public static string ClickRole = "ClickRole";
    public static string ClickCat = "ClickCat";
    public static string ClickVip = "ClickVip";
    public static string ClickMonth = "ClickMonth";
    
    public static string ClickShopGold = "ClickShopGold";
    public static string ClickShopDiamonds = "ClickShopDiamonds";
    public static string ClickShopProp = "ClickShopProp";
    public static string ClickShopMonth = "ClickShopMonth";
    public static string ShowShopGold = "ShowShopGold";
    public static string ShowShopDiamonds = "ShowShopDiamonds";
    
    public static string ShowMail = "ShowMail";
    public static string ShowSign = "ShowSign";
    public static string ShowActivity = "ShowActivity";
    public static string ShowGift = "ShowGift";
    public static string ShowSetting = "ShowSetting";
    public static string ClickForum = "ClickForum";
    public static string ClickWeibo = "ClickWeibo";
    public static string ClickExchange = "ClickExchanges";
    public static string ClickExit = "ClickExit";
    public static string ClickCustomer = "ClickCustomer";

    public static string ShowFriend = "ShowFriend";
    public static string AskEnergy = "AskEnergy";
    public static string SendEnergy = "SendEnergy";
    public static string AddFriend = "AddFriend";
    public static string CharactarDetail = "CharactarDetail";
    public static string CharactarColorPage = "CharactarColorPage";

    public static string ShowActivityPage = "ShowActivityPage";
    public static string ShowCopyBattle = "ShowCopyBattle";

    public static string ShowSignOpen = "ShowSignOpen";
    public static string ShowSignClose = "ShowSignClose";
    public static string ShowSignOK = "ShowSignOK";

    public static string ShowTurntableFree = "ShowTurntableFree";
    public static string ShowTurntable = "ShowTurntable";
    public static string ShowTurntableClose = "ShowTurntableClose";


    public static string ShowFortuneCatFree = "ShowFortuneCatFree";
    public static string ShowortuneCat = "ShowortuneCat";
    public static string ShowortuneCatClose = "ShowortuneCatClose";

    public static string CloseMapButtonTable = "CloseMapButtonTable";
    

    

    public static TalkDataManager getInstance()
    {
        // Creates the instance on the first call and returns that same instance afterwards.
        if (_instance == null)
        {
            _instance = new TalkDataManager();
        }
        return _instance;
    }
    
    public void TalkData(string paramKey, string eventKey, int value)
    {
        // Sends value as an integer under paramKey, whereas the level helpers send levels as
        // strings.
        Dictionary<string, object> map = new Dictionary<string, object>();
        // One-entry map: paramKey is the parameter name and eventKey the event name.
        map.Add(paramKey, value);
        TalkingDataGA.OnEvent(eventKey, map);
    }
    public void EventWithLevel(string eventKey)
    {
        Dictionary<string, object> map = new Dictionary<string, object>();
        // Every event carries num 1 and the highest open level as a string, so level 37 is sent as
        // "37".
        int level = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        map.Add("num", 1);
        map.Add("level", level.ToString());
        TalkingDataGA.OnEvent(eventKey, map);
    }
    public void EventWithLevelAndRole(string eventKey,int roleLevel = 0)
    {
        Dictionary<string, object> map = new Dictionary<string, object>();
        int maxLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        // Character 0 is looked up even when roleLevel is given; with roleLevel 0 and no such
        // character, the event has no role entry.
        PlayerCharacterData  role = PlayerInfo.instance.characterList.getOneByID(0);

        map.Add("num", 1);
        map.Add("level", maxLevel.ToString());
        // An explicit positive roleLevel takes the place of the role level of character 0.
        if(roleLevel > 0)
        {
           map.Add("role", roleLevel.ToString()); 
        }
        else if (role != null)
        {
            map.Add("role", role.level.ToString());
        }

        TalkingDataGA.OnEvent(eventKey, map);
    }

    public void BuyItem(int id, int num, string source, string time)
    {
        Dictionary<string, object> map = new Dictionary<string, object>();
        int maxLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        PlayerCharacterData role = PlayerInfo.instance.characterList.getOneByID(0);

        map.Add("num", num);
        map.Add("source", source);
        map.Add("time", time);
        map.Add("level", maxLevel.ToString());        
        if (role != null)
        {
            map.Add("role", role.level.ToString());
        }
        // The item ID is appended to the event name, so id 3 gives BuyItem3. num stays an integer,
        // while the level and role are sent as strings.
        TalkingDataGA.OnEvent("BuyItem" + id, map);
    }

    public void UseItem(int id, int num, string source, string time)
    {
        Dictionary<string, object> map = new Dictionary<string, object>();
        int maxLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        PlayerCharacterData role = PlayerInfo.instance.characterList.getOneByID(0);

        map.Add("num", num);
        map.Add("source", source);
        map.Add("time", time);
        map.Add("level", maxLevel.ToString());
        if (role != null)
        {
            map.Add("role", role.level.ToString());
        }
        // Sends the same parameters as BuyItem, under the name UseItem followed by the ID.
        TalkingDataGA.OnEvent("UseItem" + id, map);
    }

    public void PassCopyLevel(string time, string levelID)
    {
        Dictionary<string, object> map = new Dictionary<string, object>();
        // The single parameter uses the player ID as its key and the time as its value, and the
        // event name ends with levelID, so level 12 gives PassCopyBattle12.
        map.Add(PlayerInfo.instance.playerData.playerID.ToString(), time);
        TalkingDataGA.OnEvent("PassCopyBattle" + levelID, map);
    }
}
