/*
 * Forwards game event markers to a Java statistics object taken from its static getInstance
 * method, fetching that object lazily on first use.
 */
using UnityEngine;

namespace BRAVANIA
{
    public class MtaStatSDK
    {
        private static AndroidJavaObject _javaHandle = null;

        private static AndroidJavaObject JavaHandle
        {
            get 
            {
                try
                {
                    if (_javaHandle == null)
                    {
                        // Any exception leaves the handle null, so each later access tries the
                        // lookup again.
                        using (AndroidJavaClass jc = new AndroidJavaClass("com.melvotix.SDMobile.MtaStatSDK"))
                        {
                            _javaHandle = jc.CallStatic<AndroidJavaObject>("getInstance");
                        }
                    }
                }
                catch (System.Exception)
                {
                    _javaHandle = null;
                }

                return _javaHandle;
            }
        }

        // 给游戏事件打点
        public static void TrackAppStepInto(string msg)
        {
            // Silently skipped when the Java object could not be obtained.
            AndroidJavaObject handle = JavaHandle;
            if (handle != null)
                handle.Call("trackAppStepInto", msg);
        }

    }
}
