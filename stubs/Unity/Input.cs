// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode (engine stand-in, see README).
// The host sets the state with the Simulate… methods (keys: a press and release within one frame); Engine calls NextFrame at the end of each frame.
// As Unity does on a phone (simulateMouseWithTouches), finger 0 also drives mouse button 0 and mousePosition.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    public enum KeyCode
    {
        Escape = 27,
        A = 97,
        B = 98
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3];
        static readonly bool[] down = new bool[3];
        static readonly bool[] up = new bool[3];
        static readonly List<Touch> touches = new List<Touch>();
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButton(int button)
        {
            return held[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return down[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return up[button];
        }

        // A key the host pressed and let go this frame.
        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        public static void SimulateKeyUp(KeyCode key)
        {
            keysUp.Add(key);
        }

        public static void SimulateMouseButton(int button, bool pressed)
        {
            if (held[button] == pressed)
                return;
            held[button] = pressed;
            if (pressed)
                down[button] = true;
            else
                up[button] = true;
        }

        // Puts a finger down at position, or moves it there (deltaPosition = the move).
        public static void SimulateTouch(int fingerId, Vector2 position)
        {
            int i = touches.FindIndex(t => t.fingerId == fingerId);
            Touch touch = new Touch { fingerId = fingerId, position = position, phase = TouchPhase.Began };
            if (i < 0)
                touches.Add(touch);
            else
            {
                touch.deltaPosition = position - touches[i].position;
                touch.phase = TouchPhase.Moved;
                touches[i] = touch;
            }

            if (fingerId == 0)
            {
                mousePosition = position;
                SimulateMouseButton(0, true);
            }
        }

        // Lifts a finger; it stays counted, with phase Ended, until the end of the frame.
        public static void SimulateTouchEnd(int fingerId)
        {
            int i = touches.FindIndex(t => t.fingerId == fingerId);
            if (i < 0)
                return;
            Touch touch = touches[i];
            touch.phase = TouchPhase.Ended;
            touch.deltaPosition = Vector2.zero;
            touches[i] = touch;
            if (fingerId == 0)
                SimulateMouseButton(0, false);
        }

        internal static void NextFrame()
        {
            keysUp.Clear();
            for (int b = 0; b < 3; b++)
            {
                down[b] = false;
                up[b] = false;
            }

            touches.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < touches.Count; i++)
            {
                Touch touch = touches[i];
                touch.phase = TouchPhase.Stationary;
                touch.deltaPosition = Vector2.zero;
                touches[i] = touch;
            }
        }
    }
}
