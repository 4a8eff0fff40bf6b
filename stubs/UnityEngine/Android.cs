// Stand-in for the device side that Unity reaches through AndroidJavaClass/AndroidJavaObject (the activity, the
// payment and sign-in SDK, push, share and statistics SDKs) and Handheld. A plain device with no SDK answers:
// Call<string> gives "", numbers 0, bools false; an object-typed call gives a handle to call on. So the payment
// and sign-in SDK answers as an unpaid, signed-out device. Calls are kept in Calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // "Class.method" of every call made, oldest first.
        public static readonly List<string> Calls = new List<string>();

        private readonly string m_className;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_className = className;
        }

        private T Answer<T>(string name)
        {
            Calls.Add(m_className + "." + name);
            if (typeof(T) == typeof(string))
                return (T)(object)"";
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
                return (T)(object)new AndroidJavaObject(m_className + "." + name);
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Answer<object>(methodName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>(fieldName);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }

    // No screen to play a movie on: the call returns as a finished movie would.
    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
        }
    }
}
