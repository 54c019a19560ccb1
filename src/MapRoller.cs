/*
 * Turns vertical drags into rotation of roller about its local x axis, with the angle kept in
 * nowAngle. Each frame Update leaves early on a multi-finger touch, then runs drag tracking and
 * inertia easing, then picks the drag speed factor. A drag starts only after OnPointerDown has
 * armed On_Off. While the drag runs, each frame's y and frame time go into two buffers of
 * checkTime entries. On release, TouchInertia turns the buffers into a speed and sets targetAngle,
 * and CheckDraingMove eases toward it. The lower bound limit comes from the player's maxLevel in
 * Start. Drag and inertia both keep the angle between limit + 20 and 120.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class MapRoller : MonoBehaviour, IPointerDownHandler
{
    //界面容器编辑器指定
    public Canvas canvas;
    public Transform roller;
    [HideInInspector]
    public ParticleSystem starParticle;
    [HideInInspector]
    public ParticleSystem snowParticle;
    [HideInInspector]
    public ParticleSystem cloud1Particle;
    public ParticleSystem cloud2Particle;
    //时间缓存检查时长
    public static int checkTime = 10;
    //最低滑动速度
    public static float speedMin = 5f;
    //拖动记录点
    [HideInInspector]
    public float[] touchPosSve;
    /// <summary>
    /// Holds one Time.deltaTime per drag frame, newest at index 0, paired by index with
    /// touchPosSve; their sum is the drag time used for the release speed.
    /// </summary>
    [HideInInspector]
    public float[] touchTimeSave;
    [HideInInspector]
    public float touchPos0;
    [HideInInspector]
    public float touchPos1;
    [HideInInspector]
    public bool Draging = false;
    /// <summary>
    /// True while inertia easing runs; DragingStart clears it so a new touch stops the glide at
    /// once.
    /// </summary>
    [HideInInspector]
    public bool NeedDraging = false;
    //地图移动速度
    private float mapMoveSpeed = 0.06f;
    private float move_y;
    /// <summary>
    /// Target of the inertia glide, set on release from the drag speed and replaced by a bound when
    /// the angle passes 120 or limit + 20.
    /// </summary>
    private Vector3 targetAngle;
    /// <summary>
    /// Public so a start angle can be set before Start, which applies it to roller.
    /// </summary>
    public Vector3 nowAngle;

    //下界
    private float limit = -180f;
    //地图等级
    private int mapLevel;
    // Set by a multi-touch, so the next single touch starts a new drag
    private bool multiTouched;
    //单击双击
    private bool DulpTouch;
    //单双击起始点
    private float oneTouch;
    //单双击优先级结果
    private float endY;
    private Vector3 moveV3;
    //多指点击
    private bool moreClick;
    //点击开关
    private bool On_Off;


    // Use this for initialization

    void Start()
    {
        // Both buffers must exist before any drag, because ClearSavePos, SaveNewPos and
        // GetDragTime index into them.
        touchPosSve = new float[checkTime];
        touchTimeSave = new float[checkTime];
        roller.localEulerAngles = nowAngle;

        mapLevel = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.maxLevel;
        // For example, maxLevel 45 falls in 40–59 and gives -520, so drags and inertia stop at
        // -500 (limit + 20).
        if (mapLevel < 20)
        {
            limit = -160f;
        }
        else if (mapLevel >= 20 && mapLevel < 40)
        {
            limit = -200f;
        }
        else if (mapLevel >= 40 && mapLevel < 60)
        {
            limit = -520f;
        }
        else if (mapLevel >= 60 && mapLevel < 80)
        {
            limit = -700f;
        }
        else if (mapLevel >= 80 && mapLevel < 100)
        {
            limit = -880f;
        }
        else if (mapLevel >= 100)
        {
            limit = -1055f;
        }

    }

    void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {
            Debug.Log(""+nowAngle);
        }
        //1.多指操作
        if (MoreTouch())
        {
            // multiTouched makes the next single-finger frame restart the drag. DulpTouch makes
            // the next release ignore a drag of 5 pixels or less.
            multiTouched = true;
            DulpTouch = true;
            return;
        }
        //2.滑动中
        CheckTouchMove();
        //3.滑动惯性
        CheckDraingMove();

        // The factor drops to 0.03 beyond 0 or below limit and is 0.06 between them; at exactly 0
        // or exactly limit it keeps its last value.
        if (nowAngle.x > 0)
        {
            mapMoveSpeed = 0.03f;
        }
        if (nowAngle.x < limit)
        {
            mapMoveSpeed = 0.03f;
        }
        if (nowAngle.x > limit && nowAngle.x < 0)
        {
            mapMoveSpeed = 0.06f;
        }
    }
    /// <summary>
    /// 步骤3、滑动惯性
    /// </summary>
    public void CheckDraingMove()
    {
        if (!NeedDraging)
            return;

        // Past either bound the target becomes that bound, so the glide pulls the angle back in
        // even if the release aimed further.
        if (nowAngle.x > 120)
            targetAngle = new Vector3(120, 0, 0);

        if (nowAngle.x < limit + 20)
            targetAngle = new Vector3(limit + 20, 0, 0);

        // The lerp closes about deltaTime × 4 of the remaining gap each frame, e.g. about 6.7% at
        // 60 fps, so it slows as it nears the target.
        nowAngle = Vector3.Lerp(nowAngle, targetAngle, Time.deltaTime * 4);
        // Once within 0.1 degree the angle snaps to the target and easing stops; without this the
        // lerp would only get closer without ever reaching it.
        if (Mathf.Abs(nowAngle.x - targetAngle.x) < 0.1f)
        {
            NeedDraging = false;
            nowAngle = targetAngle;
        }
        // Any exception from applying the angle is swallowed; nowAngle and NeedDraging have
        // already been updated above.
        try
        {
            roller.localEulerAngles = nowAngle;
        }
        catch
        {
        }
    }
    /// <summary>
    /// 步骤2、滑动中
    /// </summary>
    public void CheckTouchMove()
    {
        // One finger or a held left mouse button counts as a drag; for touch the sampled point is
        // the touch position plus its frame delta.
        if (Input.touchCount == 1 || Input.GetMouseButton(0))
        {
            moreClick = false;

            Vector3 pos;
            if (Input.touchCount > 0)
            {
                Vector2 dpos = Input.GetTouch(0).position + Input.GetTouch(0).deltaPosition;
                pos = new Vector3(dpos.x, dpos.y, 0);
            }
            else
            {
                pos = Input.mousePosition;
            }

            if (!Draging || multiTouched)
            {
                // A drag starts only if OnPointerDown fired on this object since the last drag
                // frame; a press that starts elsewhere never starts a drag.
                if (On_Off == true)
                {
                    Draging = true;
                    multiTouched = false;
                    oneTouch = pos.y;
                    DragingStart(pos);
                }

            }
            else
            {
                // Clearing On_Off while dragging means a drag stalled by a multi-finger touch
                // resumes only after a fresh press on this object.
                On_Off = false;
                DragingMap(pos);
            }
        }
        // Releasing all fingers and the mouse ends the drag and computes the glide from the
        // buffered samples.
        if (Input.touchCount <= 0 && !Input.GetMouseButton(0) && Draging)
        {
            Draging = false;
            TouchInertia();
        }
    }
    /// <summary>
    /// 松手后计算滑动惯性
    /// </summary>
    public void TouchInertia()
    {
        if (DulpTouch)
        {
            DulpTouch = false;
            // touchPosSve[0] is the newest y, so this compares where the drag started with where
            // it ended.
            endY = touchPosSve[0];
            if (Mathf.Abs(oneTouch - endY) <= 5)
                return;
        }

        // For drags shorter than checkTime frames, the unused time slots are still 0 from
        // ClearSavePos, so the sum covers only the real frames; 0.02 s or less gives no glide.
        float touchTime = GetDragTime();
        if (touchTime <= 0.02f)
            return;

        // The speed is the oldest buffered y minus the newest, over the time. Example: oldest 300,
        // newest 100, time 0.1 s gives 2000, and the target is nowAngle minus 40 degrees on x.
        float nowSpeed = (touchPosSve[touchPosSve.Length - 1] - touchPosSve[0]) / GetDragTime();
        // A multi-finger touch during the drag zeroes the speed, so the speedMin check below
        // cancels the glide.
        if (moreClick)
            nowSpeed = 0;

        if (Mathf.Abs(nowSpeed) < speedMin)
            return;

        NeedDraging = true;
        targetAngle = nowAngle - new Vector3(nowSpeed * 0.02f, 0, 0);
    }
    /// <summary>
    /// 拖动开始
    /// </summary>
    /// <param name="pos"></param>
    public void DragingStart(Vector3 pos)
    {
        // Stops any glide and sets both previous positions to the start y, so the first drag frame
        // moves nothing.
        NeedDraging = false;
        touchPos0 = pos.y;
        touchPos1 = pos.y;

        ClearSavePos(pos.y);
    }
    /// <summary>
    /// The positions are filled with the start y and the times with 0, so a short drag measures
    /// only its own frames.
    /// </summary>
    public void ClearSavePos(float y)
    {
        for (int i = 0; i < touchPosSve.Length; i++)
            touchPosSve[i] = y;

        for (int i = 0; i < touchTimeSave.Length; i++)
            touchTimeSave[i] = 0;

    }
    /// <summary>
    /// Shifts both buffers one slot toward the end, dropping the oldest sample, and puts the newest
    /// at index 0.
    /// </summary>
    public void SaveNewPos(float y)
    {
        for (int i = touchPosSve.Length - 1; i > 0; i--)
            touchPosSve[i] = touchPosSve[i - 1];

        touchPosSve[0] = y;

        for (int i = touchTimeSave.Length - 1; i > 0; i--)
            touchTimeSave[i] = touchTimeSave[i - 1];

        touchTimeSave[0] = Time.deltaTime;
    }
    public float GetDragTime()
    {
        float total = 0;
        for (int i = 0; i < touchTimeSave.Length; i++)
        {
            total += touchTimeSave[i];
        }
        return total;
    }

    /// <summary>
    /// 拖动场景
    /// </summary>
    /// <param name="pos"></param>
    public void DragingMap(Vector3 pos)
    {

        // Extra fingers freeze the drag for that frame; nothing is recorded.
        if (Input.touchCount > 1)
            return;
        SaveNewPos(pos.y);
        touchPos0 = touchPos1;
        touchPos1 = pos.y;

        // A finger moving down makes move_y positive and lowers the angle. Example: previous 500,
        // current 480 and factor 0.06 give a drop of 1.2 degrees.
        move_y = touchPos0 - touchPos1;

        moveV3 = nowAngle - new Vector3(move_y * mapMoveSpeed, 0, 0);
        // Negative results are held at limit + 20 or above, and positive ones at 120 or below, the
        // same bounds the glide uses.
        if (moveV3.x < 0)
        {
            if (moveV3.x <= limit + 20)
                moveV3 = new Vector3(limit + 20, moveV3.y, 0);
        }
        else if (moveV3.x >= 120)
        {
            moveV3 = new Vector3(120, moveV3.y, 0);
        }

        nowAngle = moveV3;

        roller.localEulerAngles = nowAngle;
    }
    /// <summary>
    /// 多指控制触摸
    /// </summary>
    /// <returns></returns>
    public bool MoreTouch()
    {
        if (Input.touchCount > 1)
        {
            // moreClick stays set until a single-finger or mouse frame in CheckTouchMove clears
            // it, so a release in between gets zero speed.
            moreClick = true;
            return true;
        }

        return false;
    }
    /// <summary>
    /// 点击判定
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        // Arms the next drag start in CheckTouchMove; the event data is not used.
        On_Off = true;
    }

}
