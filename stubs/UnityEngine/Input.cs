// Stand-in for the Unity engine: keyboard, touch and mouse input. The host sets what the next
// frame holds.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Space, Alpha0, D, G, H, P, R, S, U, X, UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;

        public Touch(TouchPhase phase, Vector2 position) { this.phase = phase; this.position = position; }
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
        static Touch[] nextTouches = new Touch[0];
        static Vector3 nextMouse;
        static bool nextMouseDown, mouseDown;

        // Keys held during the next frame.
        public static void SetKeys(params KeyCode[] keys) { next = new HashSet<KeyCode>(keys); }

        // Touches of the next frame.
        public static void SetTouches(params Touch[] touches) { nextTouches = touches; }

        // Mouse position of the next frame, and whether the left button goes down in it.
        public static void SetMouse(Vector3 position, bool buttonDown) { nextMouse = position; nextMouseDown = buttonDown; }

        internal static void NextFrame()
        {
            previous = held;
            held = next;
            next = new HashSet<KeyCode>();
            touches = nextTouches;
            nextTouches = new Touch[0];
            mousePosition = nextMouse;
            mouseDown = nextMouseDown;
            nextMouseDown = false;
        }

        internal static void Reset()
        {
            held.Clear(); previous.Clear(); next.Clear();
            touches = nextTouches = new Touch[0];
            mouseDown = nextMouseDown = false;
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !previous.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return previous.Contains(key) && !held.Contains(key); }

        public static bool anyKeyDown
        {
            get
            {
                foreach (KeyCode key in held) if (!previous.Contains(key)) return true;
                // Only the left mouse button counts here, since SetMouse carries no other button.
                // Unity's anyKeyDown is also true on the press of any other mouse button.
                return mouseDown;
            }
        }

        public static Touch[] touches { get; private set; } = new Touch[0];
        public static Touch GetTouch(int index) { return touches[index]; }

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Any button other than 0 always gives false here, whereas Unity also reports the right
        /// and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
    }
}
