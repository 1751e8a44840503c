// A stand-in for the Unity engine, which can't run here: no device is read. The host side sets
// each frame's mouse or touches, and the platform, and the library reads them back.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static bool _mouseButton = false;
        private static bool _previousMouseButton = false;
        private static Touch[] _touches = new Touch[0];

        public static Vector2 mousePosition { get; private set; }

        public static int touchCount { get { return _touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return _touches[index];
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && _mouseButton;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _mouseButton && !_previousMouseButton;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !_mouseButton && _previousMouseButton;
        }

        /// <summary>
        /// Host side, once a frame: whether the left button is held, and where the mouse is.
        /// Down and Up follow from the frame before.
        /// </summary>
        public static void SetMouse(bool pressed, Vector2 position)
        {
            _previousMouseButton = _mouseButton;
            _mouseButton = pressed;
            mousePosition = position;
        }

        /// <summary>
        /// Host side, once a frame: the touches of this frame.
        /// </summary>
        public static void SetTouches(params Touch[] touches)
        {
            _touches = touches;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Set by the host side.
        /// </summary>
        public static bool isMobilePlatform { get; set; }
    }
}
