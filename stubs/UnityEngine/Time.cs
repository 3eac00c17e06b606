// Stand-in for Unity's engine: Time (fixed 1/30 s frames) and Input (keys from the player's `key` command, a touch from `tap` and `hold`).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal const float frameStep = 1f / 30f;
        static float scale = 1f;
        internal static float levelLoadTime;
        public static int frameCount { get; private set; }
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime => frameStep;
        /// <summary>
        /// Unity's realtimeSinceStartup follows the wall clock; here it advances a fixed 1/30 s per
        /// frame, however long the frame really took.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time - levelLoadTime;
        public static float smoothDeltaTime => deltaTime;
        public static float fixedTime => time;
        public static float fixedDeltaTime { get; set; } = frameStep;
        public static float fixedUnscaledDeltaTime => frameStep;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static float timeScale { get => scale; set => scale = Math.Max(0, value); }
        internal static void BeginFrame()
        {
            deltaTime = frameStep * scale;
            if (frameCount > 0) { time += deltaTime; unscaledTime += frameStep; }
            frameCount++;
        }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        /// <summary>Raised when a key from the player's `key` command goes down (before the frame's updates).</summary>
        public static event Action<KeyCode> KeyPressed;
        internal static void Press(KeyCode k) => pending.Add(k);
        // A `tap` with no object: one finger touches the screen away from any button (Began for one frame); a `hold` keeps
        // it down for its frames (Began, then Stationary), then lifts it.
        static int touchPending, touchLeft, touchAge;
        static bool touching => touchLeft > 0;
        internal static void TouchScreen(int frames = 1) => touchPending = frames;
        internal static void BeginFrame()
        {
            if (touchPending > 0) { touchLeft = touchPending; touchAge = 0; touchPending = 0; }
            else if (touchLeft > 0) { touchLeft--; touchAge++; }
            up.Clear(); up.UnionWith(down); down.Clear();
            down.UnionWith(pending); pending.Clear();
            foreach (var k in down) KeyPressed?.Invoke(k);
        }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Unity reports a held key in every frame; here a key counts only in the frame it went
        /// down, just as GetKeyDown does.
        /// </summary>
        public static bool GetKey(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k);
        public static bool GetKey(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKey(k);
        public static bool GetKeyUp(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyUp(k);
        public static bool anyKey => down.Count > 0;
        public static bool anyKeyDown => down.Count > 0;
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        /// <summary>
        /// Mouse position, tilt, axes and buttons are fixed at zero or false here, unlike Unity's
        /// live device values.
        /// </summary>
        public static Vector3 mousePosition => Vector3.zero;
        public static int touchCount => touching ? 1 : 0;
        public static Touch[] touches => touching ? new[] { GetTouch(0) } : new Touch[0];
        public static Touch GetTouch(int index) => touching && index == 0 ? new Touch { phase = touchAge == 0 ? TouchPhase.Began : TouchPhase.Stationary, tapCount = 1 } : throw new ArgumentException("Index out of bounds.");
        public static bool touchSupported => false;
        public static bool multiTouchEnabled { get; set; }
        public static Vector3 acceleration => Vector3.zero;
        public static float GetAxis(string axisName) => 0f;
        public static float GetAxisRaw(string axisName) => 0f;
        public static bool GetButtonDown(string buttonName) => false;
        public static bool GetButton(string buttonName) => false;
        public static bool GetButtonUp(string buttonName) => false;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadEnter = 271,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Menu = 319, Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7,
        JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15,
    }
}
