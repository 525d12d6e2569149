// Stand-in for Unity's immediate-mode GUI: nothing is drawn, each call of the frame is recorded
// (rect in GUI pixels from the top-left, text, texture name) for the host to read. Buttons and
// text fields answer the frame's click and typed keys.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        MiddleCenter
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    // One recorded GUI call; part of the host-facing API, not Unity's.
    public class GuiCall
    {
        public string Kind;
        public Rect Rect;
        public string Text;
        public string Texture;

        public override string ToString() => $"{Kind} {Rect}" + (Text != null ? $" \"{Text}\"" : "") + (Texture != null ? $" [{Texture}]" : "");
    }

    public static class GUI
    {
        internal static List<GuiCall> calls = new List<GuiCall>();
        internal static Vector2? click;
        internal static string typed;
        internal static Rect? focused;

        static void Record(string kind, Rect rect, string text, Texture2D texture = null) =>
            calls.Add(new GuiCall { Kind = kind, Rect = rect, Text = text, Texture = texture?.name });

        public static void Box(Rect position, string text) => Record("Box", position, text);

        public static void DrawTexture(Rect position, Texture2D image) => Record("Texture", position, null, image);

        public static void Label(Rect position, string text) => Record("Label", position, text);

        public static void Label(Rect position, string text, GUIStyle style) => Record("Label", position, text);

        public static bool Button(Rect position, string text)
        {
            Record("Button", position, text);
            return click.HasValue && position.Contains(click.Value);
        }

        public static string TextField(Rect position, string text) => Field("TextField", position, text, null);

        public static string PasswordField(Rect position, string password, char maskChar) =>
            Field("PasswordField", position, password, maskChar);

        // A click inside focuses the field; the frame's typed text goes to the focused one.
        static string Field(string kind, Rect position, string text, char? maskChar)
        {
            if (click.HasValue && position.Contains(click.Value))
                focused = position;
            string result = text ?? "";
            if (typed != null && focused.HasValue && focused.Value.Equals(position))
                result += typed;
            Record(kind, position, maskChar.HasValue ? new string(maskChar.Value, result.Length) : result);
            return result;
        }
    }
}
