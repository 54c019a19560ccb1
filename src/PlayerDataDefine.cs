public static class PlayerDataDefine
{
    public static string ServerAddress = string.Empty;

    /// <summary>
    /// Address server asked first for ServerAddress.
    /// </summary>
    public static string AddressServerUrl = "http://address.lines.example/GameAddress/getServerAddress/";
}
