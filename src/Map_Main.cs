using System.Collections;
using UnityEngine;

/// <summary>
/// The battle scenery above the board: monster places, map scenes and camera.
/// </summary>
public class Map_Main : MonoBehaviour
{
    public Transform[] monster;
    public Transform[] yinying;
    public GameObject[] mapScenes;
    public int curMapScene;
    public int currentMonsterIndex;
    public int Map_ID;
    public bool changeScene;
    public bool Map_State;
    public Transform nowCamera;
    public BattleMoster battleMoster;

    /// <summary>
    /// A level without monsters: the monsters' stands are hidden.
    /// </summary>
    public void HiddenSton()
    {
        foreach (Transform place in monster)
        {
            place.gameObject.SetActive(false);
        }
    }

    public void SetMapSceneVisible(int mapSceneIndex, bool isVisible)
    {
        if (mapSceneIndex >= 0 && mapSceneIndex < mapScenes.Length)
        {
            mapScenes[mapSceneIndex].SetActive(isVisible);
        }
    }

    /// <summary>
    /// Moves the camera to the current monster in a second, then tells the monsters it is there.
    /// </summary>
    public void ButtonOnClick(BlockBlackMask mask)
    {
        StartCoroutine(MoveCamera());
    }

    IEnumerator MoveCamera()
    {
        Vector3 from = nowCamera.position;
        Vector3 to = new Vector3(monster[currentMonsterIndex].position.x, from.y, from.z);
        for (float time = 0; time < 1f; time += Time.deltaTime)
        {
            nowCamera.position = Vector3.Lerp(from, to, time);
            yield return null;
        }
        nowCamera.position = to;
        changeScene = false;
        battleMoster.CameraMoveOver();
    }

    /// <summary>
    /// The level is won: the camera stops and the monsters' shadows go.
    /// </summary>
    public void WinGame()
    {
        StopAllCoroutines();
        foreach (Transform shadow in yinying)
        {
            shadow.gameObject.SetActive(false);
        }
    }
}
