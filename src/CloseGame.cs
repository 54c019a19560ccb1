using UnityEngine;
using UnityEngine.UI;
using Debuger;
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
