/*
 * Each frame reads the vertical position of the first touch, or the mouse when nothing touches.
 * The first frame of a press only records it, and later frames start scrolling once the finger is
 * more than clickRange pixels from where it began. Scrolling moves moveTrans along its local z by
 * the frame's delta times moveSpeed. The last five deltas are averaged on release into a coasting
 * speed that shrinks each frame. MoveEnableByOther overrides all of this by pinning the position
 * every frame.
 */
using UnityEngine;

/// <summary>
/// Drags the map camera (moveTrans) with vertical touches and lets it coast after release. On_Off
/// stays true while a press has not moved far enough to count as a scroll, so taps reach the map.
/// </summary>
public class TestMapMove : MonoBehaviour
{
    public Transform moveTrans;
    public bool On_Off;
    public bool touchIn;
    public bool OnScroll;
    public bool OnScrollMax;
    public bool MoveEnableByOther;
    public Vector3 MoveTransPosByOther;
    public float moveSpeed = 0.02f;
    public float clickRange = 10f;

    /// <summary>
    /// Ring of the last five per-frame y deltas; slots not written since the press began keep the
    /// value ClearSavePos set, so a two-frame drag of 20 and 20 averages to (20+20+0+0+0)/5 = 8.
    /// </summary>
    private float[] savePos = new float[5];
    private int saveIndex;
    private float startY;
    private float lastY;
    private float inertia;

    void Update()
    {
        if (moveTrans == null)
        {
            return;
        }
        if (MoveEnableByOther)
        {
            moveTrans.localPosition = MoveTransPosByOther;
            // The map is held in place, but a press still reaches its levels.
            On_Off = true;
            return;
        }
        if (Input.GetMouseButton(0) || Input.touchCount > 0)
        {
            // A touch takes precedence over the mouse position.
            float y = Input.touchCount > 0 ? Input.GetTouch(0).position.y : Input.mousePosition.y;
            if (!touchIn)
            {
                touchIn = true;
                On_Off = true;
                OnScroll = false;
                OnScrollMax = false;
                startY = y;
                lastY = y;
                // The first frame of a press has no earlier y, so it only resets the deltas, which
                // keeps an earlier fling out of this press's average.
                ClearSavePos(0);
                return;
            }
            // Once set, OnScroll and On_Off stay this way until release, even if the finger comes
            // back within clickRange.
            if (Mathf.Abs(y - startY) > clickRange)
            {
                On_Off = false;
                OnScroll = true;
            }
            if (OnScroll)
            {
                // Subtracted, so a finger moving up the screen moves the transform toward negative
                // z.
                moveTrans.localPosition -= new Vector3(0, 0, (y - lastY) * moveSpeed);
            }
            // Deltas are stored before the scroll threshold is passed too, so the movement that
            // crossed it also feeds the coasting speed.
            savePos[saveIndex] = y - lastY;
            saveIndex = (saveIndex + 1) % savePos.Length;
            lastY = y;
            return;
        }
        if (touchIn)
        {
            touchIn = false;
            if (OnScroll)
            {
                inertia = 0;
                for (int i = 0; i < savePos.Length; i++)
                {
                    inertia += savePos[i] / savePos.Length;
                }
                OnScrollMax = true;
            }
            OnScroll = false;
        }
        // Coasting runs only in frames without a press; a new press clears OnScrollMax and stops
        // it. From an average of 10 it shrinks to 9, 8.1 and so on, ending after 29 frames, when
        // it first falls below 0.5.
        if (OnScrollMax)
        {
            moveTrans.localPosition -= new Vector3(0, 0, inertia * moveSpeed);
            inertia *= 0.9f;
            if (Mathf.Abs(inertia) < 0.5f)
            {
                OnScrollMax = false;
            }
        }
    }

    public void ClearSavePos(int number)
    {
        for (int i = 0; i < savePos.Length; i++)
        {
            savePos[i] = number;
        }
        saveIndex = 0;
    }
}
