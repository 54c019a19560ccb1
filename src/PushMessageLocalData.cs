/*
 * Holds one local push message: title, content, time, builderId, extras and id. The constructor
 * fixes builderId at 0 and id at 1000000, so every instance has the same id unless it is set
 * later, and extras stays null. ToString turns the public properties into JSON with LitJson's
 * JsonMapper and logs it.
 */
using UnityEngine;
using LitJson;


public class PushMessageLocalData
{
    private long _builderId;
    private string _title;
    private string _content;
    private string _extras;
    private long _id;
    private long _time;

    public PushMessageLocalData(string title, string content, long time)
    {
        builderId = 0;
        this.title = title;
        this.content = content;
        this.time = time;
        id = 1000000L;
    }

    public long builderId
    {
        get { return _builderId; }
        set { _builderId = value; }
    }

    public string title
    {
        get { return _title; }
        set { _title = value; }

    }

    public string content
    {
        get { return _content; }
        set { _content = value; }

    }

    public string extras
    {
        get { return _extras; }
        set { _extras = value; }

    }

    public long id
    {
        get { return _id; }
        set { _id = value; }

    }

    public long time
    {
        get { return _time; }
        set { _time = value; }

    }
    /// <summary>
    /// 转化成Json字符串
    /// </summary>
    /// <returns>Json字符串</returns>
    public string ToString()
    {
        // ToString is declared without override, so this JSON version runs only when called on a
        // PushMessageLocalData-typed reference.
        string info = JsonMapper.ToJson(this);
        Debug.Log("==============" + info);
        return info;
    }

}
