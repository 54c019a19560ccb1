using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Holds references to the map's buttons and keyNum image; it has no behaviour of its own.
/// </summary>
public class MapUI_ButtonList : MonoBehaviour
{
    public Transform settingButton;
    public Transform awardButton;

    public Transform upgradeButton;
    public Transform lotteryButton;
    public Transform friendButton;
    public Transform gardenButton;

    public Image keyNum;

    private int leve;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }


}
