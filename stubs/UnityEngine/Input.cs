// Stand-in for Unity's Input, KeyCode, Touch, Camera and Screen. Not Unity: no devices; the host
// says what the keys, the mouse and the touches report through Input's Set calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        A = 97,
        B = 98,
        D = 100,
        E = 101,
        S = 115,
        V = 118,
        W = 119,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> g_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> g_HeldBefore = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> g_Down = new HashSet<KeyCode>();
        static bool g_bMouse;
        static Vector3 g_MousePosition;
        static Touch[] g_Touches = new Touch[0];

        public static bool GetKey(KeyCode key)
        {
            return g_Held.Contains(key);
        }

        /// <summary>
        /// True in the first frame the key is held only.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return g_Down.Contains(key);
        }

        /// <summary>
        /// -1, 0 or 1 from the keys: Horizontal A/D and the arrows, Vertical S/W and the arrows,
        /// Jump Space.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal":
                    return Pressed(KeyCode.D, KeyCode.RightArrow) - Pressed(KeyCode.A, KeyCode.LeftArrow);
                case "Vertical":
                    return Pressed(KeyCode.W, KeyCode.UpArrow) - Pressed(KeyCode.S, KeyCode.DownArrow);
                case "Jump":
                    return Pressed(KeyCode.Space, KeyCode.Space);
            }
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }

        static float Pressed(KeyCode key, KeyCode other)
        {
            return GetKey(key) || GetKey(other) ? 1f : 0f;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && g_bMouse;
        }

        public static Vector3 mousePosition
        {
            get { return g_MousePosition; }
        }

        public static int touchCount
        {
            get { return g_Touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return g_Touches[index];
        }

        /// <summary>
        /// The stand-in's own: holds or releases a key from the next frame on; a key held again
        /// after a release is down anew.
        /// </summary>
        public static void SetKey(KeyCode key, bool held)
        {
            if (held)
            {
                g_Held.Add(key);
            }
            else
            {
                g_Held.Remove(key);
                g_HeldBefore.Remove(key);
            }
        }

        /// <summary>
        /// The stand-in's own: the left button and the pointer's screen point.
        /// </summary>
        public static void SetMouse(bool held, Vector3 position)
        {
            g_bMouse = held;
            g_MousePosition = position;
        }

        /// <summary>
        /// The stand-in's own: the touches on the screen.
        /// </summary>
        public static void SetTouches(params Touch[] touches)
        {
            g_Touches = touches;
        }

        internal static void BeginFrame()
        {
            g_Down.Clear();
            g_Down.UnionWith(g_Held);
            g_Down.ExceptWith(g_HeldBefore);
        }

        internal static void EndFrame()
        {
            g_HeldBefore.Clear();
            g_HeldBefore.UnionWith(g_Held);
        }

        internal static void Clear()
        {
            g_Held.Clear();
            g_HeldBefore.Clear();
            g_Down.Clear();
            SetMouse(false, Vector3.zero);
            SetTouches();
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }
    }

    /// <summary>
    /// A perspective camera; nothing is rendered.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        float m_fFieldOfView = 60f;

        /// <summary>
        /// The camera on the object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go ? go.GetComponent<Camera>() : null;
            }
        }

        /// <summary>
        /// The world direction through a screen point, one unit deep along the camera's forward.
        /// </summary>
        Vector3 Through(Vector3 position)
        {
            float tan = (float)Math.Tan(m_fFieldOfView * Math.PI / 360.0);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * tan * aspect, (position.y / Screen.height * 2f - 1f) * tan, 1f);
            return transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, Through(position));
        }

        /// <summary>
        /// position.z is the depth in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + Through(position) * position.z;
        }
    }
}
