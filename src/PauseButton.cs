using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle's pause button: the battle stops and the pause dialog (GameDialog/PauseDialog)
/// opens over it (and goes with the battle); the button stays off until the dialog goes on with
/// the battle.
/// </summary>
public class PauseButton : MonoBehaviour
{
    public BattleLogic battleLogic;

    public void OnClickPause()
    {
        Button button = GetComponent<Button>();
        button.enabled = false;
        battleLogic.PauseGame();
        GameObject overlay = Instantiate(Resources.Load("GameDialog/PauseDialog")) as GameObject;
        overlay.transform.SetParent(battleLogic.transform, false);
        overlay.GetComponentInChildren<PauseDialog>().Fatherbutton = button;
    }
}
