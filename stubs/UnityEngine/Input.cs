// Stand-in for Unity's Input, Touch, KeyCode, Camera and the fixed top-down camera; the host sets the input.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly bool[] held = new bool[3], cur = new bool[3], down = new bool[3], up = new bool[3];
        static HashSet<KeyCode> pending = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButton(int button) { return cur[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        // For the host: the state from the next frame on.
        public static void SetMouse(int button, bool isHeld) { held[button] = isHeld; }
        public static void SetMousePosition(Vector3 position) { mousePosition = position; }
        public static void SetKeyDown(KeyCode key) { pending.Add(key); }
        public static void SetTouches(params Touch[] t) { touches = t; }

        internal static void NextFrame()
        {
            for (int b = 0; b < 3; b++)
            {
                down[b] = held[b] && !cur[b];
                up[b] = !held[b] && cur[b];
                cur[b] = held[b];
            }
            keys = pending;
            pending = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            for (int b = 0; b < 3; b++) held[b] = cur[b] = down[b] = up[b] = false;
            pending.Clear();
            keys.Clear();
            touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    /// <summary>
    /// Only two of Unity's key codes exist here; R keeps Unity's value 114.
    /// </summary>
    public enum KeyCode { None = 0, R = 114 }

    // A fixed camera looking straight down: screen point (x, y) is above map point (x, 0, y).
    public class Camera : Behaviour
    {
        internal static Camera shared;

        public static Camera main
        {
            get
            {
                // Unity's Camera.main gives the first enabled camera tagged MainCamera, or null if
                // there is none; this stub instead creates a camera whenever none is held and
                // keeps it.
                if (!shared) shared = new GameObject("Main Camera", false).AddComponent<Camera>();
                return shared;
            }
        }

        public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, 100, position.y), Vector3.down); }
    }
}
