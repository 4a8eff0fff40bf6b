// Stand-in for the Unity engine's player loop. The host (the example program and the tests) drives it:
//   Engine.Step(deltaTime)   runs one frame: advances Time, then FixedUpdate, Start (before a behaviour's first
//                            Update), Update, coroutines and Invokes, LateUpdate, OnGUI, end-of-frame coroutines,
//                            and last the Destroys asked for during the frame.
//   Engine.Reset()           destroys every object, drops the log callback and sets Time back to zero (PlayerPrefs
//                            keep their values).
//   Engine.Type(line), PressKey(key), PressButton(label)
//                            the user's input to the immediate-mode GUI, taken in the next frame's OnGUI pass: the
//                            line is typed into the text field, Event.current is the key down, the button is pressed.
//   Engine.PressMouse(x, y), MoveMouse(x, y), ReleaseMouse()
//                            the user's pointer in screen pixels (the left mouse button and one finger), taken by Input
//                            at the next frame's start: a press, a drag while pressed, the release where it is.
// Exceptions thrown by messages are logged (Debug.LogException) and the frame goes on, as in the engine;
// Engine.LastException keeps the last one for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Exception LastException;

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        internal static readonly List<Object> s_pendingDestroy = new List<Object>();
        internal static bool s_inFrame;

        private static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        public static void Step(float deltaTime)
        {
            s_inFrame = true;
            try
            {
                Time.Advance(deltaTime);
                Input.NextFrame();

                // A paused game (time scale and fixed step 0) runs no FixedUpdate, as in the engine.
                while (Time.fixedDeltaTime > 0f && Time.fixedTime + Time.fixedDeltaTime <= Time.time)
                {
                    Time.fixedTime += Time.fixedDeltaTime;
                    foreach (MonoBehaviour mb in Live())
                    {
                        if (mb.isActiveAndEnabled && mb.m_started)
                            Send(mb, "FixedUpdate");
                    }
                }

                foreach (MonoBehaviour mb in Live())
                {
                    if (!mb.m_started && mb.m_awoken && mb.isActiveAndEnabled)
                        RunStart(mb);
                }
                foreach (MonoBehaviour mb in Live())
                {
                    if (mb.m_started && mb.isActiveAndEnabled && !mb.m_destroyed)
                        Send(mb, "Update");
                }

                RunCoroutines(false);
                RunInvokes();

                foreach (MonoBehaviour mb in Live())
                {
                    if (mb.m_started && mb.isActiveAndEnabled && !mb.m_destroyed)
                        Send(mb, "LateUpdate");
                }
                foreach (MonoBehaviour mb in Live())
                {
                    if (mb.m_started && mb.isActiveAndEnabled && !mb.m_destroyed)
                        Send(mb, "OnGUI");
                }
                GUI.s_typed = null;
                GUI.s_pressed = null;
                Event.s_keyDown = null;

                RunCoroutines(true);
            }
            finally
            {
                s_inFrame = false;
            }
            FlushDestroy();
        }

        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (go.transform.parent == null)
                    Object.DestroyNow(go);
            }
            s_objects.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_pendingDestroy.Clear();
            Resources.ClearCache();
            Time.Reset();
            Input.Reset();
            Application.s_logCallback = null;
            LastException = null;
        }

        public static void Type(string line)
        {
            GUI.s_typed = line;
        }

        public static void PressKey(KeyCode key)
        {
            Event.s_keyDown = new Event { type = EventType.KeyDown, keyCode = key };
        }

        public static void PressButton(string label)
        {
            GUI.s_pressed = label;
        }

        public static void PressMouse(float x, float y)
        {
            MoveMouse(x, y);
            Input.s_hostPressed = true;
        }

        public static void MoveMouse(float x, float y)
        {
            Input.s_hostPosition = new Vector3(x, y, 0f);
        }

        public static void ReleaseMouse()
        {
            Input.s_hostPressed = false;
        }

        internal static MonoBehaviour[] Live()
        {
            return s_behaviours.ToArray();
        }

        internal static void RunStart(MonoBehaviour mb)
        {
            mb.m_started = true;
            object result = Send(mb, "Start");
            IEnumerator routine = result as IEnumerator;
            if (routine != null)
                mb.StartCoroutine(routine);
        }

        internal static void FlushDestroy()
        {
            while (s_pendingDestroy.Count > 0)
            {
                Object[] pending = s_pendingDestroy.ToArray();
                s_pendingDestroy.Clear();
                foreach (Object o in pending)
                    Object.DestroyNow(o);
            }
        }

        // Finds a message method by name on the type or its bases, public or not, taking argc arguments.
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            string key = type.FullName + ":" + name + ":" + argc;
            MethodInfo found;
            if (s_methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name == name && mi.GetParameters().Length == argc && !mi.ContainsGenericParameters)
                    {
                        found = mi;
                        break;
                    }
                }
            }
            s_methods[key] = found;
            return found;
        }

        // Calls a message if the target declares it; returns what it returned. The engine logs an exception and goes on.
        internal static object Send(object target, string name, params object[] args)
        {
            MethodInfo mi = FindMethod(target.GetType(), name, args.Length);
            if (mi == null && args.Length == 1)
            {
                mi = FindMethod(target.GetType(), name, 0);
                args = new object[0];
            }
            if (mi == null)
                return null;
            try
            {
                return mi.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Report(e);
            }
            return null;
        }

        internal static void Report(Exception e)
        {
            LastException = e;
            Debug.LogException(e);
        }

        internal static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done || co.m_endOfFrame != endOfFrame || co.m_frame == Time.frameCount && !endOfFrame)
                    continue;
                if (co.IsWaiting())
                    continue;
                co.MoveNext();
            }
            s_coroutines.RemoveAll(c => c.m_done);
        }

        internal static void RunInvokes()
        {
            foreach (InvokeEntry entry in s_invokes.ToArray())
            {
                if (entry.m_cancelled || entry.m_due > Time.time)
                    continue;
                if (entry.m_owner.m_destroyed)
                {
                    entry.m_cancelled = true;
                    continue;
                }
                if (entry.m_rate > 0)
                    entry.m_due += entry.m_rate;
                else
                    entry.m_cancelled = true;
                Send(entry.m_owner, entry.m_method);
            }
            s_invokes.RemoveAll(e => e.m_cancelled);
        }
    }

    internal class InvokeEntry
    {
        public MonoBehaviour m_owner;
        public string m_method;
        public float m_due;
        public float m_rate;
        public bool m_cancelled;
    }
}
