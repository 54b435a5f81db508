// Stand-in for Unity's Input, Touch and KeyCode (no engine here): no input ever arrives.
namespace UnityEngine
{
    /// <summary>
    /// Input reports nothing: keys and mouse buttons are never pressed, there are no touches, and
    /// the mouse sits at zero. Only a few of Unity's key codes exist.
    /// </summary>
    public enum KeyCode
    {
        Tab = 9,
        Return = 13,
        Escape = 27,
        KeypadEnter = 271,
        RightShift = 303,
        LeftShift = 304
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static bool multiTouchEnabled { get; set; } = true;

        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch[] touches
        {
            get { return new Touch[0]; }
        }

        public static bool GetKey(KeyCode key) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetMouseButtonDown(int button) => false;
    }
}
