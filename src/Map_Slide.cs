/*
 * Rotates roller on its world x axis by vertical mouse drags, and glides after release. Each frame
 * SlidingJudgment follows press, move and release. DragCourse turns each change in y, divided by
 * the canvas scale factor, into a change of angle. DragOver picks a glide target from the last
 * frame's movement and the direction in state. SlidingInertance then eases nowAngle toward
 * targetAngle and pulls it back into the range -1052 to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
public class Map_Slide : MonoBehaviour {
    //界面容器编辑器指定
    public Canvas canvas;
    public Transform roller;
    public Text text;
    public bool isDrag;

    private float move_y;
    public int state;

    private Vector2 lastEventDataPosition;
    private Vector3 targetAngle;
    public Vector3 nowAngle;

    bool needRoll;

    float lastY;
    float nowY;
    float threeUpData;
    private float startY;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {

        SlidingJudgment();
        SlidingInertance();
	}
    public void SlidingInertance()
    {
        if (needRoll)
        {

            if ( nowAngle.x > 0)
            {
                // Beyond either bound the target is replaced by the bound, so an overshoot set in
                // DragOver settles back at 0 or -1052.
                targetAngle = Vector3.zero;
            }
            if (nowAngle.x < -1052)
            {
                targetAngle = new Vector3(-1052, 0, 0);
            }
            // Each frame closes about deltaTime × 2 of the gap, and it snaps once within 0.01
            // degree.
            nowAngle = Vector3.Lerp(nowAngle, targetAngle, Time.deltaTime * 2);
            if (Mathf.Abs(nowAngle.x - targetAngle.x) < 0.01f)
            {
                needRoll = false;
                nowAngle = targetAngle;
            }
            roller.eulerAngles = nowAngle;
        }
    }
    public void SlidingJudgment()
    {
        float y = 0;
        if (Input.touchCount > 0)
        {
            y = Input.GetTouch(0).deltaPosition.y;
        }
        // Only v3.y is used later, and it comes from Input.mousePosition; the touch delta is added
        // to the x component.
        Vector3 v3 = Input.mousePosition + new Vector3(y, 0, 0);
        if (Input.GetMouseButtonDown(0) && !isDrag)
        {
            DragBegin(v3);
            startY = Input.mousePosition.y;
            isDrag = true;
        }
        if (isDrag)
        {
            // lastY and nowY move every frame of a drag, so at release their difference is the
            // last frame's movement that DragOver measures.
            lastY = nowY;
            nowY = v3.y;
            if (lastY != nowY)
            {
                DragCourse(v3);
            }
            
        }
        // A release that moved 5 pixels or less ends the drag without DragOver.
        if (Input.GetMouseButtonUp(0) && isDrag)
        {
            // startY is the y at press; a release within 5 pixels of it skips DragOver, so no
            // glide starts.
            if (Mathf.Abs(startY - nowY) > 5)
            {
                DragOver(v3);
            }
           
            isDrag = false;
        }
    }
    /// <summary>
    /// 开始滑动记录位置信息
    /// </summary>
    /// <param name="v3"></param>
    public void DragBegin(Vector3 v3)
    {
        needRoll = false;
        lastEventDataPosition = v3;
        nowY = v3.y;
        lastY = nowY;
        WelrotroLog.Debug("滑动开始" + v3);
    }
    /// <summary>
    /// 滑动中修改当前地图当前卷轴
    /// </summary>
    /// <param name="v3"></param>
    public void DragCourse(Vector3 v3)
    {
        move_y = lastEventDataPosition.y - v3.y;
        // Dividing by scaleFactor turns screen pixels into canvas units. Example: 40 pixels at
        // scale 2 become 20, and the angle drops by 1.0.
        move_y = move_y / canvas.scaleFactor;
        nowAngle = nowAngle - new Vector3(move_y * 0.05f, 0, 0);
        // Outside -1072 to 20 the roller is not updated, but nowAngle still changes, so the roller
        // catches up once the angle comes back in range.
        if (nowAngle.x >= 20 || nowAngle.x < -1072)
        {

        }
        else
        {
            roller.eulerAngles = nowAngle;
        }
        lastEventDataPosition = v3;

        // state holds the direction of the last frame with movement, and DragOver uses it to sign
        // the glide.
        if (move_y > 0)
        {
            state = 1;
        }
        else if (move_y < 0)
        {
            state = -1;
        }
        else
        {
            state = 0;
        }
        WelrotroLog.Debug("滑动中\n" + v3);

    }
    /// <summary>
    /// 滑动结束计算当前惯性时间 刷新当前角度
    /// </summary>
    /// <param name="v3"></param>
    public void DragOver(Vector3 v3)
    {
        WelrotroLog.Debug("滑动结束now" + nowY + "     last" + lastY);
        if (Mathf.Abs(nowY - lastY) >= 50)
        {
            // The inertia distance is the last frame's move divided by 10, or by 30 for flicks
            // between 7 and 50 pixels, signed by state.
            targetAngle = nowAngle + new Vector3(Mathf.Abs(nowY - lastY) / 10 * -state, 0, 0);
            needRoll = true;
        }
        if (Mathf.Abs(nowY-lastY)<50 && Mathf.Abs(nowY - lastY) > 7)
        {
            // Example: a 60-pixel last frame with state 1 gives a target 6 degrees below nowAngle;
            // a move of 7 pixels or less starts no glide.
            targetAngle = nowAngle + new Vector3(Mathf.Abs(nowY - lastY) / 30 * -state, 0, 0);
            needRoll = true;
        }
        // Past 0 the angle jumps to 20, and past -1052 it jumps to -1072; SlidingInertance then
        // eases it back to the bound.
        if (nowAngle.x > 0)
        {
            nowAngle = new Vector3(20, 0, 0);
            needRoll = true;
        }
        if (nowAngle.x < -1052)
        {
            nowAngle = new Vector3(-1072, 0, 0);
            needRoll = true;
        }


        // Puts the last two y values into the text field on every release.
        text.text ="now"+ nowY + "     last"+lastY;
    }
}
