using System;

public static class PlayerDataDefine
{
    public static string ServerAddress = string.Empty;

    /// <summary>
    /// Address server asked first for ServerAddress; GAME_ADDRESS_URL overrides it.
    /// </summary>
    public static string AddressServerUrl = Environment.GetEnvironmentVariable("GAME_ADDRESS_URL") ?? "http://address.lines.example/GameAddress/getServerAddress/";
}
