/// <summary>
/// Shared instance whose GetServerAddress returns PlayerDataDefine.ServerAddress, read fresh on
/// each call.
/// </summary>
public class HttpAddressData
{
    private static HttpAddressData _instance = new HttpAddressData();

    public static HttpAddressData GetInstance()
    {
        return _instance;
    }

    public string GetServerAddress()
    {
        return PlayerDataDefine.ServerAddress;
    }
}
