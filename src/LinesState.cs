/// <summary>
/// Scene states compared with LinesDefine.GameState; a running battle stores GAME_STATE.GS_START.
/// </summary>
public enum LinesState
{
    BattleScene = (int)GAME_STATE.GS_START
}
