// Stands in for Unity's Input, Time, Screen and Application: plain state that the host sets for
// the coming frame. The engine clears the one-frame input after each frame.
namespace UnityEngine
{
    public enum KeyCode { None, Escape }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseButtonDown, mouseButtonUp;
        public static KeyCode keyDown;
        static Touch[] touches = new Touch[0];

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseButtonDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseButtonUp;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }

        // A finger on a device: as Unity does, it also moves the mouse and its button.
        public static void SetTouch(TouchPhase phase, Vector2 position)
        {
            touches = new[] { new Touch { phase = phase, position = position } };
            mousePosition = position;
            mouseButtonDown = phase == TouchPhase.Began;
            mouseButtonUp = phase == TouchPhase.Ended;
        }

        internal static void Clear()
        {
            touches = new Touch[0];
            mouseButtonDown = mouseButtonUp = false;
            keyDown = KeyCode.None;
        }
    }

    public static class Time
    {
        public static float time, timeSinceLevelLoad;
        public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f;
    }

    public static class Screen
    {
        public static int width, height;
    }

    public static class Application
    {
        public static bool isEditor;
    }
}
