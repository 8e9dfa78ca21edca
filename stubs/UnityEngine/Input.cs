// Stand-in for the Unity engine: Input, Touch, TouchPhase and KeyCode (not the real engine).
// The Host or a test sets the mouse and touch state; the frame loop ages it (a touch that began
// becomes stationary, an ended one goes away, a press is "down" for one frame).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static Vector3 s_MousePosition;
        private static bool s_MouseDown;
        private static bool s_MouseWasDown;
        private static List<Touch> s_Touches = new List<Touch>();
        private static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_KeysBefore = new HashSet<KeyCode>();

        // ---- set by the Host / tests ----

        public static void SetMouse(Vector3 position, bool down)
        {
            s_MousePosition = position;
            s_MouseDown = down;
        }

        public static void SetTouches(params Touch[] touches)
        {
            s_Touches = new List<Touch>(touches ?? new Touch[0]);
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                s_Keys.Add(key);
            }
            else
            {
                s_Keys.Remove(key);
            }
        }

        internal static void EndFrame()
        {
            s_MouseWasDown = s_MouseDown;
            s_KeysBefore.Clear();
            s_KeysBefore.UnionWith(s_Keys);
            List<Touch> next = new List<Touch>();
            foreach (Touch t in s_Touches)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                {
                    continue;
                }
                Touch aged = t;
                aged.phase = TouchPhase.Stationary;
                aged.deltaPosition = Vector2.zero;
                next.Add(aged);
            }
            s_Touches = next;
        }

        internal static void ResetState()
        {
            s_MousePosition = Vector3.zero;
            s_MouseDown = false;
            s_MouseWasDown = false;
            s_Touches = new List<Touch>();
            s_Keys.Clear();
            s_KeysBefore.Clear();
        }

        // ---- read by scripts ----

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }

        /// <summary>
        /// Only button 0 can ever read as held in this stub, while Unity also reports the right
        /// (1), middle (2) and further mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_MouseDown;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_MouseDown && !s_MouseWasDown;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Keys.Contains(key) && !s_KeysBefore.Contains(key);
        }

        public static int touchCount
        {
            get { return s_Touches.Count; }
        }

        public static Touch[] touches
        {
            get { return s_Touches.ToArray(); }
        }
    }

    /// <summary>
    /// Only None and Escape exist in this stub, while Unity's KeyCode has a member for every key
    /// and gives these two the same values.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }
}
