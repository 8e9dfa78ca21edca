// Stand-in for the Unity engine: immediate-mode GUI (not the real engine). Nothing is drawn and no
// button is ever pressed.
using System;

namespace UnityEngine
{
    /// <summary>
    /// GUIStyle keeps only the name, font size and font style. A string converts to a style
    /// carrying only that name, whereas Unity looks the name up in the current skin.
    /// </summary>
    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public class GUIStyle
    {
        public GUIStyle()
        {
            name = string.Empty;
        }

        public GUIStyle(GUIStyle other)
        {
            name = other != null ? other.name : string.Empty;
            if (other != null)
            {
                fontSize = other.fontSize;
                fontStyle = other.fontStyle;
            }
        }

        public string name { get; set; }

        public int fontSize { get; set; }

        public FontStyle fontStyle { get; set; }

        public static implicit operator GUIStyle(string str)
        {
            GUIStyle style = new GUIStyle();
            style.name = str;
            return style;
        }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            return false;
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return false;
        }

        public static void Label(Rect position, string text)
        {
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
        }

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }
}
