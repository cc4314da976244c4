// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI. Every Label, Button, DrawTexture and Box is
// recorded with its rect under GUI.matrix; a host click goes to the first Button whose rect holds it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Records every Label, Box, DrawTexture and Button as a rect in place of drawing it. The rect
    /// is the axis-aligned bounds of the rect's corners under GUI.matrix, so a rotated rect is
    /// hit-tested by its bounding box. GUIStyle arguments are ignored. A Button returns true for a
    /// click of this frame inside those bounds, and only the first such Button called in the frame
    /// does.
    /// </summary>
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    [Serializable]
    public class GUIStyle
    {
        public string name = "";
        public int fontSize;
        public Vector2 contentOffset;
    }

    public class GUIContent
    {
        /// <summary>
        /// Gives a new GUIContent on every read, whereas Unity's none is one shared instance.
        /// </summary>
        public static GUIContent none { get { return new GUIContent(); } }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            Vector3 p = new Vector3(pivot.x, pivot.y, 0);
            GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        static MonoBehaviour owner;
        static bool clickUsed;

        internal static void BeginFrame() { clickUsed = false; }
        internal static void BeginBehaviour(MonoBehaviour mb)
        {
            owner = mb; color = Color.white; matrix = Matrix4x4.identity; depth = mb.guiDepth;
        }

        static Rect Transformed(Rect r)
        {
            Vector3[] c = { new Vector3(r.x, r.y, 0), new Vector3(r.xMax, r.y, 0), new Vector3(r.x, r.yMax, 0), new Vector3(r.xMax, r.yMax, 0) };
            float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
            foreach (Vector3 p in c)
            {
                Vector3 q = matrix.MultiplyPoint3x4(p);
                x0 = Mathf.Min(x0, q.x); y0 = Mathf.Min(y0, q.y); x1 = Mathf.Max(x1, q.x); y1 = Mathf.Max(y1, q.y);
            }
            return new Rect(x0, y0, x1 - x0, y1 - y0);
        }

        static Rect Record(string kind, Rect r, string text)
        {
            Rect t = Transformed(r);
            Host.gui.Add(new GuiRecord { Kind = kind, Rect = t, Text = text ?? "", Alpha = color.a, Owner = owner });
            return t;
        }

        static string Name(Texture t) { return t == null ? "" : "[" + t.name + "]"; }

        public static void Label(Rect r, string text) { Record("label", r, text); }
        public static void Label(Rect r, string text, GUIStyle style) { Record("label", r, text); }
        public static void Label(Rect r, Texture image) { Record("label", r, Name(image)); }
        public static void Label(Rect r, Texture image, GUIStyle style) { Record("label", r, Name(image)); }

        public static void Box(Rect r, string text) { Record("box", r, text); }
        public static void Box(Rect r, string text, GUIStyle style) { Record("box", r, text); }
        public static void Box(Rect r, Texture image) { Record("box", r, Name(image)); }
        public static void Box(Rect r, Texture image, GUIStyle style) { Record("box", r, Name(image)); }
        public static void Box(Rect r, GUIContent content, GUIStyle style) { Record("box", r, ""); }

        public static void DrawTexture(Rect r, Texture image) { Record("texture", r, Name(image)); }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { Record("texture", r, Name(image)); }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) { Record("texture", r, Name(image)); }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend, float aspect) { Record("texture", r, Name(image)); }

        static bool Press(Rect r, string text)
        {
            Rect t = Record("button", r, text);
            if (clickUsed || !Input.ClickThisFrame || !t.Contains(Input.ClickPoint)) return false;
            clickUsed = true;
            return true;
        }
        public static bool Button(Rect r, string text) { return Press(r, text); }
        public static bool Button(Rect r, string text, GUIStyle style) { return Press(r, text); }
        public static bool Button(Rect r, Texture image) { return Press(r, Name(image)); }
        public static bool Button(Rect r, Texture image, GUIStyle style) { return Press(r, Name(image)); }
    }
}
