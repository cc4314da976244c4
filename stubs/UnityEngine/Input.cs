// Stand-in for the Unity engine (UnityEngine): Input, fed by the host (keys, touches, tilt, mouse).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps key, tilt, mouse and touch state set through the Host methods; touches and mouse moves
    /// wait in pending fields until BeginFrame folds them into what the getters report for that
    /// frame, and a click is read as a press and release within one frame.
    /// </summary>
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
        /// <summary>
        /// Always 1 in this stub, unlike Unity, which counts quick repeated taps.
        /// </summary>
        public int tapCount { get { return 1; } }
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Space, Return, Escape, LeftArrow, RightArrow, UpArrow, DownArrow, LeftShift, RightShift, Tab
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();
        static readonly List<Touch> pendingTouches = new List<Touch>();
        static Vector3 mouse;
        static bool mouseHeld, mouseDown, clickPending;
        static Vector2? nextMouse;
        static bool nextHeld;

        public static Vector3 acceleration { get; internal set; }
        public static Vector3 mousePosition { get { return mouse; } }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// Only button 0 is tracked here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        internal static bool ClickThisFrame { get; private set; }
        internal static Vector2 ClickPoint { get; private set; }

        internal static void Reset()
        {
            keys.Clear(); touches.Clear(); pendingTouches.Clear();
            mouse = Vector3.zero; mouseHeld = mouseDown = clickPending = false; nextMouse = null; nextHeld = false;
            acceleration = Vector3.zero; ClickThisFrame = false;
        }

        // ---- host side ----
        public static void HostSetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
        public static void HostTilt(Vector3 a) { acceleration = a; }

        /// <summary>A press and release at GUI point (x, y), origin top-left, seen by the next frame.</summary>
        public static void HostClick(float x, float y) { clickPending = true; ClickPoint = new Vector2(x, y); nextMouse = ClickPoint; }

        /// <summary>The mouse at GUI point (x, y), held or not, from the next frame on.</summary>
        public static void HostMouse(float x, float y, bool held) { nextMouse = new Vector2(x, y); nextHeld = held; }

        /// <summary>Finger id at screen point (x, y), origin bottom-left.</summary>
        public static void HostTouch(int id, float x, float y, TouchPhase phase)
        {
            pendingTouches.RemoveAll(t => t.fingerId == id);
            pendingTouches.Add(new Touch { fingerId = id, position = new Vector2(x, y), phase = phase });
        }

        internal static void BeginFrame()
        {
            // fingers that ended last frame are gone; the rest stay stationary until told otherwise
            var next = new List<Touch>();
            foreach (Touch t in touches)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
                Touch s = t; s.phase = TouchPhase.Stationary; s.deltaPosition = Vector2.zero;
                next.Add(s);
            }
            foreach (Touch p in pendingTouches)
            {
                int i = next.FindIndex(t => t.fingerId == p.fingerId);
                Touch n = p;
                if (i >= 0) { n.deltaPosition = p.position - next[i].position; next[i] = n; }
                else next.Add(n);
            }
            pendingTouches.Clear();
            touches.Clear(); touches.AddRange(next);

            bool wasHeld = mouseHeld;
            if (nextMouse.HasValue) mouse = new Vector3(nextMouse.Value.x, Screen.height - nextMouse.Value.y, 0);
            nextMouse = null;
            ClickThisFrame = clickPending;
            if (clickPending) { mouseDown = !wasHeld; mouseHeld = false; clickPending = false; }
            else { mouseHeld = nextHeld; mouseDown = mouseHeld && !wasHeld; }
        }
    }
}
