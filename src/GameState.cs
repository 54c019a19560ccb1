/// <summary>
/// Game states stored in LinesDefine.GameState besides the GAME_STATE values.
/// </summary>
public class GameState
{
    public const int Net_Game = 2;
}
