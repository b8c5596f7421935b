// Stand-in for the Unity engine Input: keys, mouse and touches fed by the host through HeadlessInput.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class HeadlessInput
    {
        internal static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly List<Touch> queuedTouches = new List<Touch>();

        public static void PressKey(KeyCode key) => queued.Add(key);
        public static void HoldKey(KeyCode key) => held.Add(key);
        public static void ReleaseKey(KeyCode key) => held.Remove(key);
        public static void SetMousePosition(Vector3 position) => Input.mousePosition = position;
        public static void AddTouch(Touch touch) => queuedTouches.Add(touch);
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> lastHeld = new HashSet<KeyCode>();
        static Touch[] frameTouches = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Here this is a fixed downward vector, while Unity reads the device's accelerometer.
        /// </summary>
        public static Vector3 acceleration => new Vector3(0f, -1f, 0f);

        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            down.UnionWith(HeadlessInput.queued);
            down.UnionWith(HeadlessInput.held.Where(k => !lastHeld.Contains(k)));
            up.UnionWith(HeadlessInput.queued.Where(k => !HeadlessInput.held.Contains(k)));
            up.UnionWith(lastHeld.Where(k => !HeadlessInput.held.Contains(k)));
            HeadlessInput.queued.Clear();
            lastHeld.Clear();
            lastHeld.UnionWith(HeadlessInput.held);
            frameTouches = HeadlessInput.queuedTouches.ToArray();
            HeadlessInput.queuedTouches.Clear();
        }

        internal static void ResetState()
        {
            down.Clear();
            up.Clear();
            lastHeld.Clear();
            HeadlessInput.queued.Clear();
            HeadlessInput.held.Clear();
            HeadlessInput.queuedTouches.Clear();
            frameTouches = new Touch[0];
            mousePosition = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) => down.Contains(key) || HeadlessInput.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool anyKey => down.Count > 0 || HeadlessInput.held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static int touchCount => frameTouches.Length;
        public static Touch[] touches => (Touch[])frameTouches.Clone();
        public static Touch GetTouch(int index) => frameTouches[index];
        /// <summary>
        /// Every axis reads 0 here, even an undefined name, which Unity rejects with an
        /// ArgumentException.
        /// </summary>
        public static float GetAxis(string axisName) => 0f;
    }
}
