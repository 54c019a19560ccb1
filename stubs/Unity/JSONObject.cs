// Stand-in for the JSONObject library (global class): LitJson parses the text; the tree is kept in JSONObject's own fields.
using System.Collections.Generic;
using LitJson;

/// <summary>
/// LitJson parses the text; strings fill str, numbers n, and object or array members fill list in
/// order, with object keys kept alongside for GetField; text that raises a JsonException leaves
/// every field empty and prints as null.
/// </summary>
public class JSONObject
{
    public float n;
    public string str;
    public List<JSONObject> list = new List<JSONObject>();

    private List<string> keys = new List<string>();
    private JsonData data;

    public JSONObject(string str) : this(Parse(str))
    {
    }

    private JSONObject(JsonData data)
    {
        this.data = data;
        if (data == null)
        {
            return;
        }
        if (data.IsString)
        {
            str = (string)data;
        }
        else if (data.IsInt)
        {
            n = (int)data;
        }
        else if (data.IsLong)
        {
            n = (long)data;
        }
        else if (data.IsDouble)
        {
            n = (float)(double)data;
        }
        else if (data.IsObject)
        {
            foreach (string key in data.Keys)
            {
                keys.Add(key);
                list.Add(new JSONObject(data[key]));
            }
        }
        else if (data.IsArray)
        {
            for (int i = 0; i < data.Count; i++)
            {
                list.Add(new JSONObject(data[i]));
            }
        }
    }

    private static JsonData Parse(string text)
    {
        try
        {
            return JsonMapper.ToObject(text);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    public bool HasField(string name)
    {
        return keys.Contains(name);
    }

    public JSONObject GetField(string name)
    {
        int index = keys.IndexOf(name);
        return index < 0 ? null : list[index];
    }

    public override string ToString()
    {
        return data == null ? "null" : data.ToJson();
    }
}
