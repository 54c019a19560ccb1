/// <summary>
/// State of a running battle, stored in LinesDefine.GameState as an int.
/// </summary>
public enum GAME_STATE
{
    GS_START = 1
}
