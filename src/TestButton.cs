/*
 * Shows and hides five button objects as one group. Start hides all five. Each ButtonOnClick flips
 * OnOff and applies the new value to all five, so clicks alternate between showing and hiding
 * them.
 */
using UnityEngine;

public class TestButton : MonoBehaviour {
    public GameObject button_0;
    public GameObject button_1;
    public GameObject button_2;
    public GameObject button_3;
    public GameObject button_4;
    bool OnOff;
	// Use this for initialization
	void Start () 
    {
        OnOff = false;
        button_0.SetActive(OnOff);
        button_1.SetActive(OnOff);
        button_2.SetActive(OnOff);
        button_3.SetActive(OnOff);
        button_4.SetActive(OnOff);
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
    public void ButtonOnClick()
    {
        // Flipping one shared flag keeps all five buttons in the same state, even if one was
        // changed elsewhere.
        if (OnOff)
        {
            OnOff = false;
        }
        else
        {
            OnOff = true;
        }
        button_0.SetActive(OnOff);
        button_1.SetActive(OnOff);
        button_2.SetActive(OnOff);
        button_3.SetActive(OnOff);
        button_4.SetActive(OnOff);
    }
}
