using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// Battle input of one finger (or the left mouse button), read once a frame by Client.Update.
    /// A press on the left half of the screen is the joystick: the panel stays where the press
    /// began and the stick follows the finger. Elsewhere a release within 10 pixels of the press
    /// is a tap, and a second tap within 0.3 s is a double tap.
    /// </summary>
    public static class BRAVANIAInput
    {
        private const float TapDistance = 10f;
        private const float DoubleTapTime = 0.3f;

        private static bool s_isPressed;
        private static bool s_isJoystick;
        private static Vector2 s_startPos;
        private static Vector2 s_curPos;
        private static bool s_touchEnd;
        private static bool s_touchDouble;
        private static float s_lastTapTime = -1f;

        public static void Update()
        {
            s_touchEnd = false;
            s_touchDouble = false;

            bool down = false;
            bool up = false;
            Vector2 pos = s_curPos;
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (Input.touchCount > 0)
                {
                    Touch touch = Input.GetTouch(0);
                    pos = touch.position;
                    down = touch.phase == TouchPhase.Began;
                    up = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
                }
                else
                {
                    up = s_isPressed;
                }
            }
            else
            {
                Vector3 mouse = Input.mousePosition;
                pos = new Vector2(mouse.x, mouse.y);
                down = Input.GetMouseButtonDown(0);
                up = Input.GetMouseButtonUp(0);
            }

            if (down)
            {
                s_isPressed = true;
                s_isJoystick = pos.x < Screen.width * 0.5f;
                s_startPos = pos;
            }
            s_curPos = pos;

            if (up && s_isPressed)
            {
                if (!s_isJoystick && Vector2.Distance(s_startPos, pos) < TapDistance)
                {
                    s_touchEnd = true;
                    float now = Time.realtimeSinceStartup;
                    if (s_lastTapTime >= 0f && now - s_lastTapTime < DoubleTapTime)
                    {
                        s_touchDouble = true;
                        s_lastTapTime = -1f;
                    }
                    else
                    {
                        s_lastTapTime = now;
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
            s_touchEnd = false;
            s_touchDouble = false;
            s_lastTapTime = -1f;
        }

        public static bool GetTouchEnd(out float x, out float y)
        {
            x = s_startPos.x;
            y = s_startPos.y;
            return s_touchEnd;
        }

        public static bool GetTouchDouble(out float x, out float y)
        {
            x = s_startPos.x;
            y = s_startPos.y;
            return s_touchDouble;
        }

        /// <summary>
        /// degree is the stick's direction clockwise from screen up, e.g. right gives 90.
        /// </summary>
        public static bool GetJoystick(out float degree, out Vector2 panelPos, out Vector2 stickPos)
        {
            panelPos = s_startPos;
            stickPos = s_curPos;
            degree = Mathf.Atan2(s_curPos.x - s_startPos.x, s_curPos.y - s_startPos.y) * Mathf.Rad2Deg;
            return s_isPressed && s_isJoystick;
        }
    }
}
