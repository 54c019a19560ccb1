using System;
using UnityEngine;

/// <summary>
/// The battle scenery above the board: monster places, map scenes and camera.
/// </summary>
public class Map_Main : MonoBehaviour
{
    public Transform[] monster;
    public Transform[] yinying;
    public int curMapScene;
    public int currentMonsterIndex;
    public int Map_ID;
    public bool changeScene;
    public bool Map_State;
    public Transform nowCamera;

    public void HiddenSton()
    {
        throw new NotImplementedException();
    }

    public void SetMapSceneVisible(int mapSceneIndex, bool isVisible)
    {
        throw new NotImplementedException();
    }

    public void ButtonOnClick(BlockBlackMask mask)
    {
        throw new NotImplementedException();
    }

    public void WinGame()
    {
        throw new NotImplementedException();
    }
}
