/*
 * Reveals or hides the big map's parts one at a time on a repeating timer. SetBigMapPart first
 * collects the children of "AN" and the children named "1" to "4" into Part and hides each one.
 * ShowMapChildren and HiddenChildren then walk Part through the shared cursor showIndex, switching
 * one part per tick until the cursor leaves the array. ChangeState separately resets this object's
 * transform.
 */
using WelroTro;
using UnityEngine;
using WelroTro.Data.Level;
using UnityEngine.UI;

public class BigMap_M_N : MonoBehaviour {

    [HideInInspector]
    public Vector3 streamerV3 = new Vector3(100, 100, 100);
    public Big_Map_Main bigMainMap;
    public int StarNumber;//显示星星的数量
    public MeshRenderer[] CustomsPass;

    //关卡数字贴图
    [HideInInspector]
    public GameObject[] BlockMud;
    public Texture[] tu;//图片资源
    int tens, units, thousands;

    //关卡大图相关，将子物体存储在Part数组中
    [HideInInspector]
    public int MapID;
    [HideInInspector]
    public GameObject[] Part;
    /// <summary>
    /// Cursor into Part shared by the show and hide steps; each tick moves it by showSide.
    /// </summary>
    private int showIndex;

    private int showSide;

    private GameObject guangzhu;//光柱

    //地图消失
    private GameObject buttonDown;

    public LevelManagerData levelManager;
    //大地图显示部分
    public void ShowMapChildren(int side)
    {
        showSide = side;
        showIndex = 0;
        // side is the step size: 1 walks forward from the first part, -1 walks backward from the
        // last.
        if (showSide == -1)
        {
            showIndex = Part.Length - 1;
        }
        if (Part.Length != 0)
        {
            // Activates one part every 0.05 seconds, starting after 0.05 seconds; with 4 parts,
            // side 1 reveals indexes 0, 1, 2, 3 and then stops.
            InvokeRepeating("ShowNextPart", 0.05f, 0.05f);
        }
    }

    public void ShowNextPart()
    {
        Part[showIndex].SetActive(true);
        showIndex += showSide;
        if (showIndex < 0 || showIndex >= Part.Length)
        {
            // CancelInvoke with no arguments stops every pending Invoke on this behaviour, so a
            // hide sequence still running is stopped as well.
            CancelInvoke();
        }
    }

    public void HiddenChildren(int side)
    {
        showSide = side;
        // Mirrors ShowMapChildren: side 1 starts at the last part, and the step is subtracted.
        // With 4 parts, hiding goes 3, 2, 1, 0, which undoes a side-1 reveal in reverse order.
        showIndex = Part.Length - 1;
        if (showSide == -1)
        {
            showIndex = 0;
        }
        if (Part.Length != 0)
        {
            InvokeRepeating("HiddenNextPart", 0.01f, 0.01f);
        }
    }

    public void HiddenNextPart()
    {
        Part[showIndex].SetActive(false);
        showIndex -= showSide;
        if (showIndex < 0 || showIndex >= Part.Length)
        {
            CancelInvoke();
        }
    }
   
    public void SetBigMapPart()
    {
        //将对应的物体赋值进来，用于优化显示，节约游戏资源
        //设置关卡大图子物体的长度
        Part = new GameObject[19];
        int j = 0;
        foreach (Transform child in gameObject.transform)
        {

            if (child.name == "AN" || child.name == "1" || child.name == "2" || child.name == "3" || child.name == "4")
            {
                Debug.Log("child.name:" + child.name);
                if (child.name == "AN")
                {
                    //继续查找AN物体下的子物体
                    foreach (Transform t in child.transform)
                    {
                        Part[j] = t.gameObject;
                        Part[j].SetActive(false);
                        j++;
                    }
                }
                else
                {
                    if (child.gameObject == null)
                    {
                        return;
                    }
                    Part[j] = child.gameObject;
                    Part[j].SetActive(false);

                    j++;
                }
            }
        }
    }

    public void SetMapID(int MapID_)
    {
        MapID = MapID_;

    }

    //地图消失转换
    public void ChangeState()
    {
        
        // Lays the map flat with a -90 degree X rotation, puts it at the parent's origin and gives
        // it unit scale.
        this.transform.localEulerAngles = new Vector3(-90, 0, 0);
        transform.localPosition = Vector3.zero;
        transform.localScale = new Vector3(1,1,1);
    }

    void Awake()
    {
        
    }
    
    void Start()
    {
    }
	// Update is called once per frame
	void Update () 
    {

    }

}
