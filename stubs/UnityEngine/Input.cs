// Stand-in for Unity's Input and IMGUI: what the host sets for the next frame is what the scripts read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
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
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None,
        Backspace,
        Tab,
        Return,
        Escape,
        Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Menu,
        Mouse0,
        Mouse1
    }

    public static class Input
    {
        internal static HashSet<KeyCode> NextDown = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> Held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> NextUp = new HashSet<KeyCode>();
        internal static List<Touch> NextTouches = new List<Touch>();
        static HashSet<KeyCode> _Down = new HashSet<KeyCode>();
        static HashSet<KeyCode> _Up = new HashSet<KeyCode>();
        static Touch[] _Touches = new Touch[0];

        public static Vector3 acceleration { get; set; }

        public static Touch[] touches
        {
            get { return _Touches.ToArray(); }
        }

        public static int touchCount
        {
            get { return _Touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return _Touches[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return Held.Contains(key) || _Down.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _Down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return _Up.Contains(key);
        }

        internal static void BeginFrame()
        {
            _Down = new HashSet<KeyCode>(NextDown);
            _Up = new HashSet<KeyCode>(NextUp);
            NextDown.Clear();
            NextUp.Clear();
            _Touches = NextTouches.ToArray();
            NextTouches.Clear();
        }

        internal static void EndFrame()
        {
            foreach (KeyCode key in _Down)
            {
                if (!Held.Contains(key))
                {
                    NextUp.Add(key);
                }
            }
        }
    }

    public static class GUI
    {
        internal static string NextClick;
        internal static Dictionary<string, string> NextText = new Dictionary<string, string>();
        static string _Click;
        static Dictionary<string, string> _Text = new Dictionary<string, string>();
        internal static List<string> Drawn = new List<string>();
        internal static List<string> LastDrawn = new List<string>();

        internal static void BeginOnGUI()
        {
            _Click = NextClick;
            NextClick = null;
            _Text = new Dictionary<string, string>(NextText);
            NextText.Clear();
            Drawn.Clear();
        }

        internal static void EndOnGUI()
        {
            LastDrawn = Drawn.ToList();
        }

        public static bool Button(Rect position, string text)
        {
            Drawn.Add("[" + text + "]");
            if (_Click == text)
            {
                _Click = null;
                return true;
            }
            return false;
        }

        public static void Label(Rect position, string text)
        {
            Drawn.Add(text);
        }

        public static string TextField(Rect position, string text)
        {
            Drawn.Add("<" + text + ">");
            string typed;
            if (_Text.TryGetValue("", out typed))
            {
                _Text.Remove("");
                return typed;
            }
            return text;
        }
    }
}
