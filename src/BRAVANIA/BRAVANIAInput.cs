using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// The battle input read once a frame from the screen (first touch, or the mouse where there
    /// is no touch screen):
    /// - a press on the left half of the screen drives the joystick, from where it began to where
    ///   it is now; the angle is clockwise from screen up, in degrees, as the camera's yaw counts;
    /// - a press released elsewhere without moving far is a tap, reported once by GetTouchEnd;
    /// - a second tap within DoubleClickTime of the first, near it, is also reported once by
    ///   GetTouchDouble.
    /// </summary>
    public static class BRAVANIAInput
    {
        public static float DoubleClickTime = 0.3f;
        public static float TapMoveLimit = 20f;

        private static bool s_isPressed = false;
        private static bool s_isJoystick = false;
        private static Vector2 s_pressPos = Vector2.zero;
        private static Vector2 s_curPos = Vector2.zero;

        private static bool s_hasTouchEnd = false;
        private static Vector2 s_touchEndPos = Vector2.zero;
        private static bool s_hasTouchDouble = false;
        private static Vector2 s_touchDoublePos = Vector2.zero;
        private static float s_lastTapTime = -1f;
        private static Vector2 s_lastTapPos = Vector2.zero;

        public static void Update()
        {
            s_hasTouchEnd = false;
            s_hasTouchDouble = false;

            bool down;
            bool held;
            bool up;
            Vector2 pos;
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                pos = touch.position;
                down = touch.phase == TouchPhase.Began;
                up = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
                held = !up;
            }
            else
            {
                pos = Input.mousePosition;
                down = Input.GetMouseButtonDown(0);
                held = Input.GetMouseButton(0);
                up = Input.GetMouseButtonUp(0);
            }

            if (down && !s_isPressed)
            {
                s_isPressed = true;
                s_pressPos = pos;
                s_isJoystick = pos.x < Screen.width * 0.5f;
            }
            if (!s_isPressed)
            {
                return;
            }
            s_curPos = pos;

            if (up || !held)
            {
                if (!s_isJoystick && (pos - s_pressPos).magnitude <= TapMoveLimit)
                {
                    s_hasTouchEnd = true;
                    s_touchEndPos = pos;
                    float now = Time.realtimeSinceStartup;
                    if (s_lastTapTime >= 0 && now - s_lastTapTime <= DoubleClickTime
                        && (pos - s_lastTapPos).magnitude <= TapMoveLimit * 2)
                    {
                        s_hasTouchDouble = true;
                        s_touchDoublePos = pos;
                        s_lastTapTime = -1f;
                    }
                    else
                    {
                        s_lastTapTime = now;
                        s_lastTapPos = pos;
                    }
                }
                s_isPressed = false;
                s_isJoystick = false;
            }
        }

        public static void Reset()
        {
            s_isPressed = false;
            s_isJoystick = false;
            s_hasTouchEnd = false;
            s_hasTouchDouble = false;
            s_lastTapTime = -1f;
        }

        public static bool GetJoystick(out float angle, out Vector2 first, out Vector2 second)
        {
            first = s_pressPos;
            second = s_curPos;
            angle = 0f;
            if (!s_isPressed || !s_isJoystick)
            {
                return false;
            }
            Vector2 dir = second - first;
            angle = Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
            return true;
        }

        public static bool GetTouchEnd(out float x, out float y)
        {
            x = s_touchEndPos.x;
            y = s_touchEndPos.y;
            return s_hasTouchEnd;
        }

        public static bool GetTouchDouble(out float x, out float y)
        {
            x = s_touchDoublePos.x;
            y = s_touchDoublePos.y;
            return s_hasTouchDouble;
        }
    }
}
