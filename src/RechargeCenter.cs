/*
 * Shows this panel while hiding every object in DisableTargets, and Close does the reverse,
 * reactivating all targets whatever their state was before Show.
 */
using UnityEngine;

public class RechargeCenter : MonoBehaviour {
    public GameObject[] DisableTargets;

    public void Show()
    {
        gameObject.SetActive(true);
        foreach (GameObject go in DisableTargets)
        {
            go.SetActive(false);
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
        foreach (GameObject go in DisableTargets)
        {
            go.SetActive(true);
        }
    }
}
