// Stand-in for Unity's coroutine yield instructions: Coroutine (a running routine; yielding one waits for it),
// WaitForSeconds (game time), WaitForEndOfFrame, AsyncOperation and the asset requests. Any other yielded value
// (null, a number, an object) waits one frame.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Coroutine holds one wait at a time. MoveNext clears the old wait, steps the routine and,
    /// from the yielded value, sets a resume time, an end-of-frame flag, or a coroutine,
    /// AsyncOperation or WWW to wait on. IsWaiting tells Engine whether to step it again, and ends
    /// it once its owner is destroyed. An exception from the routine is reported and ends it.
    /// </summary>
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_routine;
        internal readonly string m_methodName;
        internal bool m_done;
        internal bool m_endOfFrame;
        internal int m_frame;
        private float m_resumeAt;
        private Coroutine m_waitFor;
        private AsyncOperation m_waitOp;
        private WWW m_waitWww;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_owner = owner;
            m_routine = routine;
            m_methodName = methodName;
        }

        internal bool IsWaiting()
        {
            if (m_owner.m_destroyed)
            {
                m_done = true;
                return true;
            }
            if (Time.time < m_resumeAt)
                return true;
            if (m_waitFor != null && !m_waitFor.m_done)
                return true;
            if (m_waitOp != null && !m_waitOp.isDone)
                return true;
            if (m_waitWww != null && !m_waitWww.isDone)
                return true;
            return false;
        }

        internal void MoveNext()
        {
            m_waitFor = null;
            m_waitOp = null;
            m_waitWww = null;
            m_endOfFrame = false;
            m_resumeAt = 0;
            bool more;
            try
            {
                more = m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Engine.Report(e);
                more = false;
            }
            m_frame = Time.frameCount;
            if (!more)
            {
                m_done = true;
                return;
            }
            object current = m_routine.Current;
            if (current is WaitForSeconds)
                m_resumeAt = Time.time + ((WaitForSeconds)current).m_seconds;
            else if (current is WaitForEndOfFrame)
                m_endOfFrame = true;
            else if (current is Coroutine)
                m_waitFor = (Coroutine)current;
            else if (current is AsyncOperation)
                m_waitOp = (AsyncOperation)current;
            else if (current is WWW)
                m_waitWww = (WWW)current;
        }
    }

    // Loads are done at once.
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_asset;

        public Object asset
        {
            get { return m_asset; }
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object m_asset;

        public Object asset
        {
            get { return m_asset; }
        }
    }
}
