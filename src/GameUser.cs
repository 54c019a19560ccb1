using UnityEngine;
using LitJson;

/// <summary>
/// GameUser.cs
/// GameUser类 储存发送给游戏服务器的信息
/// </summary>
public class GameUser
{

    /// <summary>
    /// 用户UID
    /// </summary>
    private string _uid;

    /// <summary>
    /// 游戏角色名
    /// </summary>
    private string _name;

    /// <summary>
    /// 游戏角色级别
    /// </summary>
    private string _level = "-1";

    /// <summary>
    /// 游戏角色VIP等级
    /// </summary>
    private string _vip = "-1";

    /// <summary>
    /// 游戏角色现有游戏币
    /// </summary>
    private string _balance = "-1";

    /// <summary>
    /// 服务器名称
    /// </summary>
    private string _serverName = "-1";

    /// <summary>
    /// 帮派名称
    /// </summary>
    private string _partyName = "-1";

    /// <summary>
    /// 构造方法
    /// </summary>
    public GameUser(string uid)
    {
        this.uid = uid;
        name = "小丸子";
        // The level sent is the maximum open level minus one.
        level = (LevelRecordDataList.GetInstance().GetMaxOpenLevel()-1).ToString();
        vip = "0";
        balance = "0";
        serverName = "server1";
    }

    /// <summary>
    /// 用户UID
    /// </summary>
    public string uid
    {
        get { return _uid; }
        set { _uid = value; }
    }

    /// <summary>
    /// 游戏角色名
    /// </summary>
    public string name
    {
        get { return _name; }
        set { _name = value; }
    }

    /// <summary>
    /// 游戏角色级别
    /// </summary>
    public string level
    {
        get { return _level; }
        set { _level = value; }
    }

    /// <summary>
    /// 游戏角色VIP等级
    /// </summary>
    public string vip
    {
        get { return _vip; }
        set { _vip = value; }
    }

    /// <summary>
    /// 游戏角色现有游戏币
    /// </summary>
    public string balance
    {
        get { return _balance; }
        set { _balance = value; }
    }

    /// <summary>
    /// 服务器名称
    /// </summary>
    public string serverName
    {
        get { return _serverName; }
        set { _serverName = value; }
    }

    /// <summary>
    /// 帮派名称
    /// </summary>
    public string partyName
    {
        get { return _partyName; }
        set { _partyName = value; }
    }

    /// <summary>
    /// 转化成Json字符串
    /// </summary>
    /// <returns>Json字符串</returns>
    public string ToString()
    {
        string info = JsonMapper.ToJson(this);
        Debug.Log("==============" + info);
        return info;
    }
}
