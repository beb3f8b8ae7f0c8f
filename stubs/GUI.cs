// Stands in for Unity's immediate-mode GUI, its textures and styles, and UnityEngine.UI's Text.
// Nothing is drawn: each call is written down, in screen pixels from the top left after
// GUI.matrix, so the host can print what the last OnGUI drew.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static List<string> drawn = new List<string>();

        public static void Box(Rect position, string text)
        {
            Draw("Box", position);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Draw(image.name, position);
        }

        public static void Label(Rect position, string text, GUIStyle style = null)
        {
            Draw("Label \"" + text + "\"", position);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Clicked(Draw("Button \"" + text + "\"", position));
        }

        public static bool Button(Rect position, Texture image)
        {
            return Clicked(Draw("Button " + image.name, position));
        }

        // A button is pressed when the mouse button comes up inside it.
        static bool Clicked(Rect onScreen)
        {
            return Input.GetMouseButtonUp(0) && onScreen.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        }

        static Rect Draw(string what, Rect position)
        {
            Vector2 min = matrix.MultiplyPoint(position.x, position.y);
            Vector2 max = matrix.MultiplyPoint(position.x + position.width, position.y + position.height);
            drawn.Add($"{what} at {min.x:0},{min.y:0} {max.x - min.x:0}x{max.y - min.y:0}");
            return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
        }
    }

    public class Texture : Object
    {
        public int width, height;

        public Texture(string name, int width, int height)
        {
            this.name = name;
            this.width = width;
            this.height = height;
        }
    }

    public class GUIStyle
    {
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
    }

    public class Material : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
