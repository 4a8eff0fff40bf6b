/*
 * Static wrapper over the OBBENOR log processor singleton. Init sets the processor's level mask,
 * then may register a file actor (saved under Unity's persistent data path) and a Unity console
 * actor. UnInit detaches and shuts down only the file actor, so it is meaningful only after Init.
 * Both LogError overloads go to the processor at critical level, while calls to the
 * [Conditional("DEBUG")] methods are removed from builds without DEBUG. UploadLog builds one
 * report from device details, the RecentLog lines and a condition with its stack trace, then hands
 * it to the game core.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using OBBENOR;

namespace BRAVANIA
{
    public class Logger
    {
        // The bits of OBBENOR.ELogLevel.
        [Flags]
        public enum LogType : uint
        {
            /// <summary>
            /// Each value is a single bit, so levels combine with | into one uint mask; for example
            /// INF|WRN|CRI gives 0x2|0x4|0x8 = 0xE.
            /// </summary>
            DBG = 0x1,
            INF = 0x2,
            WRN = 0x4,
            CRI = 0x8,
        }

        /// <summary>
        /// Kept so that UnInit can unregister and close the same file actor. It stays null when
        /// file logging was not requested.
        /// </summary>
        private static CFileLogActor m_fileActor = null;
        /// <summary>
        /// UploadLog copies each entry of this list, in order, into the report ahead of the
        /// condition and stack trace.
        /// </summary>
        public static List<string> RecentLog = new List<string>();
        public const int RecentLogCount = 20;

        /// <summary>
        /// If the processor fails to initialize, the method returns false before any actor is
        /// registered. That is why the failure is reported through UnityEngine.Debug directly: no
        /// actor exists yet to receive it.
        /// </summary>
        public static bool Init(uint logLevel, bool isLogFile, bool isLogUnity)
        {
            if (!CLogProcessor.Instance().Init(logLevel))
            {
                UnityEngine.Debug.LogError("Logger is initialized failed.");
                return false;
            }

            if (isLogFile)
            {
                // The path is the persistent data path plus "log_", the processor's date prefix
                // and ".log", so a different prefix starts a new file.
                var fileName = string.Format("{0}/log_{1}.log", UnityEngine.Application.persistentDataPath,
                    CLogProcessor.Instance().GetDatePrefix());
                m_fileActor = new CFileLogActor(fileName);
                CLogProcessor.Instance().RegisterLogActor(m_fileActor);
            }

            if (isLogUnity)
            {
                // The Unity actor is not stored in a field, so UnInit leaves it registered.
                var unityActor = new UnityLogActor();
                CLogProcessor.Instance().RegisterLogActor(unityActor);
            }
            
            return true;
        }

        /// <summary>
        /// Does nothing when Init ran without file logging. Otherwise the actor is first
        /// unregistered from the processor and then its own UnInit is called.
        /// </summary>
        public static void UnInit()
        {
            if (m_fileActor != null)
            {
                CLogProcessor.Instance().UnRegisterLogActor(m_fileActor);
                m_fileActor.UnInit();
            }
        }

        public static void ModifyLogLevel(uint logLevel)
        {
            CLogProcessor.Instance().ModifyLogLevel(logLevel);
        }

        /// <summary>
        /// Because of [Conditional("DEBUG")], calls are dropped at compile time when DEBUG is not
        /// defined at the call site, and their argument expressions are not evaluated either.
        /// </summary>
        [Conditional("DEBUG")]
        public static void Log(string text)
        {
        }

        [Conditional("DEBUG")]
        public static void Log(string strFormat, params object[] args)
        {
        }
    
        [Conditional("DEBUG")]
        public static void LogWarning(string text)
        {
        }

        [Conditional("DEBUG")]
        public static void LogWarning(string strFormat, params object[] args)
        {
        }

        /// <summary>
        /// string.Format throws FormatException when the format refers to a placeholder index
        /// beyond args. The single-string overload below passes the text unformatted, so literal
        /// braces there need no escaping.
        /// </summary>
        public static void LogError(string format, params object[] args)
        {
            CLogProcessor.Instance().LOG_CRI(string.Format(format, args));
        }
    
        public static void LogError(string text)
        {
            CLogProcessor.Instance().LOG_CRI(text);
        }

        [Conditional("DEBUG")]
        public static void ColorLog(string strColor, string strFormat, params object[] args)
        {
            string strConcat = string.Format("<color={0}>{1}</color>", strColor, strFormat);
        }
    
        [Conditional("DEBUG")]
        public static void RedLog(string strFormat)
        {
        }

        [Conditional("DEBUG")]
        public static void RedLog(string strFormat, params object[] args)
        {
        }

        [Conditional("DEBUG")]
        public static void YellowLog(string strFormat)
        {
        }

        [Conditional("DEBUG")]
        public static void YellowLog(string strFormat, params object[] args)
        {
        }

        [Conditional("DEBUG")]
        public static void GreenLog(string strFormat)
        {
        }

        [Conditional("DEBUG")]
        public static void GreenLog(string strFormat, params object[] args)
        {
        }

        /// <summary>
        /// The report is three lines of hardware info (device and OS, CPU type and count with
        /// memory, GPU with memory), then the RecentLog lines, then condition and stackTrace, all
        /// joined into one string.
        /// </summary>
        public static void UploadLog(string condition, string stackTrace)
        {
            var log = new StringBuilder();
            log.AppendFormat("Device: {0}    OS: {1}\r\n", UnityEngine.SystemInfo.deviceModel, UnityEngine.SystemInfo.operatingSystem);
            log.AppendFormat("CPU: {0} [{1} processor]    System Memory: {2}MB\r\n", UnityEngine.SystemInfo.processorType, UnityEngine.SystemInfo.processorCount, UnityEngine.SystemInfo.systemMemorySize);
            log.AppendFormat("GPU: {0}    GPU Memory: {1}MB\r\n", UnityEngine.SystemInfo.graphicsDeviceName, UnityEngine.SystemInfo.graphicsMemorySize);
            foreach (var line in RecentLog)
            {
                log.AppendLine(line);
            }
            log.AppendLine(condition);
            log.AppendLine(stackTrace);

            CoreProxy.GetGameCore().UploadDump(log.ToString());
        }
    }
}
