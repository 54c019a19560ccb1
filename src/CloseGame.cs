/*
 * Quits the running application when QuitGame is called.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;
using LitJson;
using WelroTro.HttpCommand;


 public class CloseGame : MonoBehaviour
{
	public void QuitGame()
	{
		Application.Quit ();
	}
}
