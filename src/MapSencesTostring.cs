/*
 * Forwards StartGame to the NewCheckpointDialog assigned to checkdialog.
 */
using UnityEngine;

public class MapSencesTostring : MonoBehaviour {
	
    public Animator LianziPrefab;
	public NewCheckpointDialog	checkdialog;

	// Use this for initialization
	void Start () {
	}

	public void StartGame()
	{
		checkdialog.StartGame();
	}

}
