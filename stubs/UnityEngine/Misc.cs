// Stand-in for Unity's small services: Debug (to the console and to the handler RegisterLogCallback set), Random, Input
// (the host's pointer: the left mouse button and one finger), the immediate-mode GUI (draws nothing; it takes the user's input the host gives through Engine.Type,
// PressKey and PressButton in the next OnGUI pass), RenderSettings, UnityException,
// the attributes and the enums the code names.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
            Tell(message, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
            Tell(message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
            Tell(message, LogType.Error);
        }

        /// <summary>
        /// context is ignored in this stub; in Unity it ties the message to that object so the
        /// editor can highlight it.
        /// </summary>
        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
            if (Application.s_logCallback != null)
                Application.s_logCallback(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }

        private static void Tell(object message, LogType type)
        {
            if (Application.s_logCallback != null)
                Application.s_logCallback(message + "", Environment.StackTrace, type);
        }

        /// <summary>
        /// Draws nothing here; Unity draws the line in the Scene view of the editor.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public static class Random
    {
        private static int s_seed = Environment.TickCount;
        private static System.Random s_random = new System.Random(s_seed);

        public static int seed
        {
            get { return s_seed; }
            set
            {
                s_seed = value;
                s_random = new System.Random(value);
            }
        }

        // Both ends included for floats; max excluded for ints, as in the engine.
        public static float Range(float min, float max)
        {
            return min + (float)s_random.NextDouble() * (max - min);
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : s_random.Next(min, max);
        }
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // One pointer, the host's (Engine.PressMouse, MoveMouse, ReleaseMouse): the left mouse button and the first finger
    // at once, as the next frame sees it. Nothing else is pressed.
    public static class Input
    {
        internal static bool s_hostPressed;
        internal static Vector3 s_hostPosition = Vector3.zero;
        private static bool s_pressed;
        private static bool s_wasPressed;
        private static Vector3 s_position = Vector3.zero;
        private static Vector3 s_lastPosition = Vector3.zero;

        // At a frame's start the host's pointer becomes the frame's.
        internal static void NextFrame()
        {
            s_wasPressed = s_pressed;
            s_pressed = s_hostPressed;
            s_lastPosition = s_position;
            s_position = s_hostPosition;
        }

        internal static void Reset()
        {
            s_hostPressed = s_pressed = s_wasPressed = false;
            s_hostPosition = s_position = s_lastPosition = Vector3.zero;
        }

        public static Vector3 mousePosition
        {
            get { return s_position; }
        }

        public static int touchCount
        {
            get { return s_pressed || s_wasPressed ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            if (index >= touchCount)
                throw new ArgumentException("Index out of bounds.");
            TouchPhase phase = !s_wasPressed ? TouchPhase.Began : !s_pressed ? TouchPhase.Ended
                : s_position != s_lastPosition ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { position = new Vector2(s_position.x, s_position.y), phase = phase };
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_pressed;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_pressed && !s_wasPressed;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !s_pressed && s_wasPressed;
        }

        public static float GetAxis(string axisName)
        {
            // Always 0 for any name in this stub; Unity returns the axis's current value and
            // throws an ArgumentException for an axis not set up in its input settings.
            return 0f;
        }
    }

    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            alignment = other.alignment;
        }
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUIStyle textField = new GUIStyle();
    }

    public sealed class GUILayoutOption
    {
    }

    // The current GUI event: a layout pass, or the key the host pressed (Engine.PressKey) for one OnGUI pass.
    public class Event
    {
        private static readonly Event s_layout = new Event();
        internal static Event s_keyDown;

        public EventType type = EventType.Layout;
        public KeyCode keyCode = KeyCode.None;

        public static Event current
        {
            get { return s_keyDown ?? s_layout; }
        }
    }

    public static class GUI
    {
        private static string s_nextControlName = "";
        private static string s_focused = "";
        // The host's input for one OnGUI pass: the line typed into the text field, the label of the button pressed.
        internal static string s_typed;
        internal static string s_pressed;

        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;

        public static void Label(Rect position, string text, GUIStyle style)
        {
        }

        public static void Box(Rect position, string text)
        {
        }

        public static void SetNextControlName(string name)
        {
            s_nextControlName = name;
        }

        public static void FocusControl(string name)
        {
            s_focused = name;
        }

        /// <summary>
        /// Returns only the last name given to FocusControl, and SetNextControlName never changes
        /// it; in Unity focus also moves when the user clicks or tabs into a named control.
        /// </summary>
        public static string GetNameOfFocusedControl()
        {
            return s_focused;
        }
    }

    public static class GUILayout
    {
        /// <summary>
        /// These options carry no size in this stub; in Unity they fix or bound the size of the
        /// control they are passed to.
        /// </summary>
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption(); }
        public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption(); }

        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void FlexibleSpace() { }
        public static void Label(string text, params GUILayoutOption[] options) { }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            // Returns the position unchanged, since nothing scrolls here; Unity returns the
            // position as the user has scrolled it.
            return scrollPosition;
        }

        public static void EndScrollView() { }

        public static string TextField(string text, params GUILayoutOption[] options)
        {
            return text + GUI.s_typed;
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return text == GUI.s_pressed;
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    public class UnityException : Exception
    {
        public UnityException(string message)
            : base(message)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public enum ScreenOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        AutoRotation,
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception,
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver,
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4,
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8,
    }

    public enum AnimationBlendMode
    {
        Blend,
        Additive,
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4,
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
    }

    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic,
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        KeyDown = 4,
        KeyUp = 5,
        Repaint = 7,
        Layout = 8,
    }

    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        UpArrow = 273,
        DownArrow = 274,
    }

    public enum FullScreenMovieControlMode
    {
        Full,
        Minimal,
        CancelOnInput,
        Hidden,
    }

    public enum FullScreenMovieScalingMode
    {
        None,
        AspectFit,
        AspectFill,
        Fill,
    }
}
