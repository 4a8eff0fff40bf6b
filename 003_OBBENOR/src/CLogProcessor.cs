/*
 * Keeps one process-wide logger holding a level bitmask, a prefix builder and a list of output
 * actors. LOG_CRI calls _Log, which drops the line if its level bit is off and formats the
 * arguments. It then reads the calling file, line and method from the stack, prepends the prefix
 * and writes the line to every actor. The actor list and the writing share one lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace OBBENOR
{
    /// <summary>
    /// The log singleton: it prefixes each line and hands it to every registered log actor whose
    /// level bit (ELogLevel) is switched on.
    /// </summary>
    public class CLogProcessor
    {
        private static CLogProcessor sm_oInstance = null;
        /// <summary>
        /// Default mask: info, warning and critical lines pass, and any other level is dropped
        /// until Init or ModifyLogLevel replaces the mask.
        /// </summary>
        private uint m_dwLogLevel = (uint)(ELogLevel.ELL_INF | ELogLevel.ELL_WRN | ELogLevel.ELL_CRI);
        private List<ILogActor> m_oListLogActor = new List<ILogActor>();
        private ILogPrefix m_oLogPrefix = new ILogPrefix();
        private object m_oLock = new object();

        public static CLogProcessor Instance()
        {
            if (sm_oInstance == null)
            {
                sm_oInstance = new CLogProcessor();
            }
            return sm_oInstance;
        }

        /// <summary>
        /// Replaces the whole mask, as ModifyLogLevel does, rather than adding bits to the default;
        /// the result is always true.
        /// </summary>
        public bool Init(uint dwLogLevel)
        {
            m_dwLogLevel = dwLogLevel;
            return true;
        }

        public void ModifyLogLevel(uint dwLogLevel)
        {
            m_dwLogLevel = dwLogLevel;
        }

        /// <summary>
        /// Today's date for log file names, e.g. 2024-05-01.
        /// </summary>
        public string GetDatePrefix()
        {
            return DateTime.Now.ToString("yyyy-MM-dd");
        }

        public bool RegisterLogActor(ILogActor pLogActor)
        {
            if (pLogActor == null)
            {
                return false;
            }
            lock (m_oLock)
            {
                // Registering the same actor twice returns false, so one actor never receives a
                // line twice.
                if (m_oListLogActor.Contains(pLogActor))
                {
                    return false;
                }
                m_oListLogActor.Add(pLogActor);
            }
            return true;
        }

        public bool UnRegisterLogActor(ILogActor pLogActor)
        {
            lock (m_oLock)
            {
                return m_oListLogActor.Remove(pLogActor);
            }
        }

        /// <summary>
        /// NoInlining on LOG_CRI and _Log keeps the frame count fixed: frame 0 is _Log, 1 is
        /// LOG_CRI and 2 is the caller; an inlined method would shift it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LOG_CRI(string strFormat, params object[] aoArgs)
        {
            _Log(ELogLevel.ELL_CRI, "CRI", strFormat, aoArgs);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void _Log(ELogLevel eLogLevel, string strLogLevel, string strFormat, object[] aoArgs)
        {
            if ((m_dwLogLevel & (uint)eLogLevel) == 0)
            {
                return;
            }
            string strText = strFormat;
            // Without arguments the format is not parsed, so text like {x} is logged as is. A
            // format that does not fit its arguments, such as {1} with one argument, logs the raw
            // format instead of throwing.
            if (aoArgs != null && aoArgs.Length > 0)
            {
                try
                {
                    strText = string.Format(strFormat, aoArgs);
                }
                catch (FormatException)
                {
                    strText = strFormat;
                }
            }
            // The frame two up is the caller of LOG_CRI.
            StackFrame oFrame = new StackFrame(2, true);
            string strFileName = oFrame.GetFileName();
            strFileName = strFileName == null ? "" : System.IO.Path.GetFileName(strFileName);
            string strFuncName = oFrame.GetMethod() == null ? "" : oFrame.GetMethod().Name;
            string strLine = m_oLogPrefix.GetLogPrefix(strFileName, oFrame.GetFileLineNumber(), strFuncName, strLogLevel) + strText;
            lock (m_oLock)
            {
                foreach (ILogActor pLogActor in m_oListLogActor)
                {
                    pLogActor.Log(strLine);
                }
            }
        }
    }
}
