// Stand-in for Unity's immediate-mode GUI: records what each control drew; a control returns its
// value unchanged unless the host has set the value a user entered at that position.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIStyle { }

    public static class GUI
    {
        public static Color color = Color.white;
        public static bool enabled = true;
        internal static readonly List<(string control, Rect position, object content)> Drawn = new List<(string, Rect, object)>();
        internal static readonly Dictionary<Rect, object> Entered = new Dictionary<Rect, object>();

        static T Control<T>(string control, Rect position, T value, object content = null)
        {
            Drawn.Add((control, position, content ?? value));
            if (enabled && Entered.Remove(position, out object entered)) return (T)entered;
            return value;
        }

        /// <summary>
        /// The style arguments of every control are ignored, and nothing reaches the screen, unlike
        /// Unity, which renders each control.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style = null) { Control("Label", position, text); }
        public static string TextField(Rect position, string text, GUIStyle style = null) { return Control("TextField", position, text); }
        public static bool Toggle(Rect position, bool value, string text, GUIStyle style = null) { return Control("Toggle", position, value, text); }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider = null, GUIStyle thumb = null)
        {
            return Mathf.Clamp(Control("HorizontalSlider", position, value), leftValue, rightValue);
        }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { Control("DrawTexture", position, image); }
    }
}
