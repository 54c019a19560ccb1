/*
 * Shows one page of the big map against the player's progress. Button i stands for level
 * mapRootIndex + i, and its lock mark shows while that level is above the highest open level. The
 * map character moves onto the highest open level's button when that level falls on this page, and
 * is hidden otherwise. Every method that takes a level ignores levels off the page.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// One big-map page: its level buttons from mapRootIndex on, their lock marks, and the map
/// character standing on the newest open level.
/// </summary>
public class MainMapCell : MonoBehaviour
{
    public Big_Map_Main bigMapMain;
    public Camera moveCamera;
    /// <summary>
    /// Level number of the first button on this page; mapButtonLock must line up index by index
    /// with mapButtonNormal.
    /// </summary>
    public int mapRootIndex = 1;
    public GameObject[] mapButtonNormal;
    public GameObject[] mapButtonLock;
    public GameObject mapMaruko;

    public void CheckMapLockStatas()
    {
        RefreshButtonStatus();
    }

    public void RefreshButtonStatus()
    {
        for (int i = 0; i < mapButtonNormal.Length; i++)
        {
            SetButtonStatus(i);
        }
        CheckMaxLevelStatus();
    }

    public void SetButtonStatus(int index)
    {
        // With mapRootIndex 21 and index 3 the button is level 24, so when the highest open level
        // is 23 the lock shows.
        mapButtonLock[index].SetActive(mapRootIndex + index > LevelRecordDataList.GetInstance().GetMaxOpenLevel());
    }

    public void CheckMaxLevelStatus()
    {
        int maxLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        Transform levelTrans = GetLevelTransfrom(maxLevel);
        // The highest open level is on another page, so this page shows no character.
        if (levelTrans == null)
        {
            mapMaruko.SetActive(false);
            return;
        }
        SetButtonStatus(maxLevel - mapRootIndex);
        mapMaruko.SetActive(true);
        mapMaruko.transform.position = levelTrans.position;
    }

    public void AddUnLockAnimation(int level)
    {
        if (GetLevelTransfrom(level) != null)
        {
            SetButtonStatus(level - mapRootIndex);
        }
    }

    public Transform GetLevelTransfrom(int level)
    {
        int index = level - mapRootIndex;
        if (index < 0 || index >= mapButtonNormal.Length)
        {
            return null;
        }
        return mapButtonNormal[index].transform;
    }

    /// <summary>
    /// Returns boxed int level IDs of the guide elements whose level is on this page, or an empty
    /// list when there are no guide elements.
    /// </summary>
    public ArrayList GetShowGuideFunctionLevels()
    {
        ArrayList levels = new ArrayList();
        GuideMapElementData[] elements = GuideMapElementDataList.GetInstance().elementList;
        if (elements == null)
        {
            return levels;
        }
        for (int i = 0; i < elements.Length; i++)
        {
            if (GetLevelTransfrom(elements[i].levelID) != null)
            {
                levels.Add(elements[i].levelID);
            }
        }
        return levels;
    }
}
