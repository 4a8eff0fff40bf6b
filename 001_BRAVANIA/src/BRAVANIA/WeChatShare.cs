/*
 * Keeps a Lua function passed in through SetCallBack and calls it when CallBack_ShareSucceed runs.
 * If no function has been set, that call does nothing.
 */
namespace BRAVANIA
{
    using LuaInterface;
    using System;
    using UnityEngine;

    public sealed class WeChatShare : MonoBehaviour
    {
        private static AndroidJavaObject _unityShare = null;
        private static LuaFunction m_luaFunction;

        private void CallBack_ShareSucceed()
        {
            if (m_luaFunction != null)
            {
                m_luaFunction.Call();
            }
        }

        public static bool IsSupport()
        {
            return false;
        }

        /// <summary>
        /// The argument is cast directly to LuaFunction, so any other non-null type throws; null
        /// clears the callback.
        /// </summary>
        public static void SetCallBack(object luaFunc)
        {
            m_luaFunction = (LuaFunction) luaFunc;
        }

        public static void ShareToWeChat(string title, string content, string imageUrl, string linkUrl, int type)
        {
        }

        /// <summary>
        /// Caches the native share object after the first successful lookup. A failed lookup leaves
        /// the field null, so the next access tries again.
        /// </summary>
        private static AndroidJavaObject Instance
        {
            get
            {
                if (_unityShare == null)
                {
                    try
                    {
                        using (AndroidJavaClass class2 = new AndroidJavaClass("com.melvotix.SDMobile.WXShareSDK"))
                        {
                            _unityShare = class2.CallStatic<AndroidJavaObject>("getInstance", new object[0]);
                        }
                    }
                    catch (Exception)
                    {
                        _unityShare = null;
                    }
                }
                return _unityShare;
            }
        }
    }
}
