/*
 * Schedules repeating or counted timers on a two-level wheel with a 1 ms step. Expiries within the
 * current minute sit in a 60000-slot array indexed by absolute slot. Later expiries sit in a
 * circular queue of 4320 minute buckets, covering three days, with an offset inside the minute.
 * Update advances one slot per elapsed millisecond. When the slot counter reaches 60000, the front
 * minute bucket is moved into the array and the queue rotates. Each slot holds a doubly linked
 * list whose head's m_poPrev points at the tail.
 */
using System;
using System.Linq;
using System.Text;

namespace OBBENOR
{
    /// <summary>
    /// Per-timer scheduling data: list links, which slot or bucket holds it, and how many firings
    /// remain.
    /// </summary>
    internal class CTimerStub
    {
        public string m_strName;
        public uint m_dwIntervalMsec;
        /// <summary>
        /// Offset in milliseconds inside the minute for timers held in the minute queue; 0 for
        /// array timers.
        /// </summary>
        public uint m_dwMsecOffset;
        public uint m_dwCount;
        /// <summary>
        /// Firings left. uint.MaxValue is never decremented, so such a timer repeats until killed.
        /// </summary>
        public uint m_dwRemainCount;
        public uint m_dwTriggerCount;
        public CTimer m_poNext;
        public CTimer m_poPrev;
        /// <summary>
        /// ushort.MaxValue means not in the array; real slots are at most 59999. The minute-queue
        /// field stores a queue position, which is converted to an index on each use.
        /// </summary>
        public ushort m_wMsecArrayPos;
        public ushort m_wMinuteQueuePos;

        public CTimerStub()
        {
            m_dwIntervalMsec = 0;
            m_dwMsecOffset = 0;
            m_dwCount = 0;
            m_dwRemainCount = 0;
            m_dwTriggerCount = 0;

            m_poNext = null;
            m_poPrev = null;

            m_wMsecArrayPos = ushort.MaxValue;
            m_wMinuteQueuePos = ushort.MaxValue;
        }

        public void Reset(string strName, uint dwIntervalMsec, uint dwCount)
        {
            m_strName = strName;
            m_dwIntervalMsec = dwIntervalMsec;
            m_dwCount = dwCount;
            m_dwRemainCount = dwCount;
            m_dwTriggerCount = 0;

            m_poNext = null;
            m_poPrev = null;

            m_wMsecArrayPos = ushort.MaxValue;
            m_wMinuteQueuePos = ushort.MaxValue;

            m_dwMsecOffset = 0;
        }
        /// <summary>
        /// A timer is scheduled exactly when one of its two position fields is set.
        /// </summary>
        public bool HasWait()
        {
            if (ushort.MaxValue == m_wMsecArrayPos && ushort.MaxValue == m_wMinuteQueuePos)
            {
                return false;
            }
            return true;
        }
    }
    public class CTimerMgr
    {
        private const uint MAX_MSEC_TIMER_ARRAY_COUNT = 60000;  // 定时器最小单位为1毫秒，由1毫秒和1分钟的定时器组成，每1毫秒定时器占用一个队列指针，则前60000个ms定时器使用数组管理，超过60000ms以后的1分钟定时器使用循环队列管理
        /// <summary>
        /// Three days in ms: 259,200,000. Divided by 60000 this gives the 4320 minute buckets.
        /// </summary>
        private const ulong MAX_TIMER_INTERVAL = (ulong)3 * 24 * 60 * 60 * 1000;
        private const ulong LEGAL_MAX_TIMER_INTERVAL = MAX_TIMER_INTERVAL - 1;

        // 当前1毫秒定时器处理起始位置
        private uint m_dwMsecTimerStartPos;
        /// <summary>
        /// Full 64-bit time of the last Update; only its low 32 bits are compared with TickCount.
        /// </summary>
        private ulong m_qwLastUpdateTime;
        private CTimer[] m_aMsecTimer = new CTimer[MAX_MSEC_TIMER_ARRAY_COUNT];// 现在最大的间隔是可以为3天来进行计算，1毫秒定时器有60000个，1分钟定时器有4320个
        private CCircularQueue<CTimer> m_oQueMinuteTimer = new CCircularQueue<CTimer>();
        /// <summary>
        /// The next timer in the slot being fired. _EraseTimer advances it, so a callback that
        /// kills that timer does not break the walk.
        /// </summary>
        private CTimer m_pNextTimer;

        public CTimerMgr()
        {
            m_dwMsecTimerStartPos = 0;
            m_qwLastUpdateTime = 0;
            m_pNextTimer = null;
        }
        public bool Init()
        {
            return Init((ulong)unchecked((uint)System.Environment.TickCount));
        }
        public bool Init(ulong qwCurTickCount)
        {
            int i = 0;
            for (i = 0; i < m_aMsecTimer.Length; i++) { m_aMsecTimer[i] = null; }
            m_dwMsecTimerStartPos = 0;

            // The queue is filled with 4320 empty buckets so that every index up to three days
            // ahead exists from the start.
            m_oQueMinuteTimer.Init((uint)(MAX_TIMER_INTERVAL / MAX_MSEC_TIMER_ARRAY_COUNT));
            for (i = 0; i < (long)(MAX_TIMER_INTERVAL / MAX_MSEC_TIMER_ARRAY_COUNT); i++) { m_oQueMinuteTimer.Push(null); }

            m_qwLastUpdateTime = qwCurTickCount;

            return true;
        }

        public bool SetTimer(CTimer pTimer, string strTimerName, uint dwIntervalMsec, uint dwCount = uint.MaxValue, uint dwOffsetMsec = 0)
        {
            if (null == pTimer)
            {
                return false;
            }
            // An interval of 0 is treated as 1 ms. A count of 0 is rejected, and larger intervals
            // are limited to three days minus one ms.
            if (0 == dwIntervalMsec)
            {
                dwIntervalMsec = 1;
            }
            if (dwIntervalMsec <= 0 || dwIntervalMsec > LEGAL_MAX_TIMER_INTERVAL)
            {
                return false;
            }
            if (dwCount <= 0)
            {
                return false;
            }
            // A timer that is already scheduled is unlinked first, so rescheduling never leaves it
            // in two lists.
            if (pTimer.m_pTimerStub.HasWait())
            {
                _EraseTimer(pTimer);
            }

            pTimer.m_pTimerStub.Reset(strTimerName, dwIntervalMsec, dwCount);
            // The first expiry is an absolute slot. Example: at slot 100 with interval 500 the
            // timer goes to slot 600. A nonzero offset replaces the interval for the first firing
            // only; interval 1000 with offset 50 fires after 50 ms, then every 1000 ms.
            uint dwTick = dwIntervalMsec + m_dwMsecTimerStartPos;
            if (dwOffsetMsec > 0)
            {
                dwTick = dwOffsetMsec + m_dwMsecTimerStartPos;
            }
            _InsertTimer(pTimer, dwTick);

            return true;
        }
        public bool KillTimer(CTimer pTimer)
        {
            if (null == pTimer)
            {
                return false;
            }

            if (!pTimer.m_pTimerStub.HasWait())
            {
                return false;
            }
            _EraseTimer(pTimer);
            return true;
        }
        public void Update()
        {
            uint dwNow = unchecked((uint)System.Environment.TickCount);
            // The unchecked subtraction gives the elapsed ms even across a TickCount wrap.
            // Example: last low bits 4294967290 and now 5 give 11 ms, added to the 64-bit time.
            ulong qwCurrentTime = m_qwLastUpdateTime + unchecked(dwNow - (uint)m_qwLastUpdateTime);
            Update(qwCurrentTime);
        }
        /// <summary>
        /// Lists the names of all scheduled timers, one per line, array slots first and then minute
        /// buckets.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strLines = new StringBuilder();

            for (int i = 0; i < MAX_MSEC_TIMER_ARRAY_COUNT; i++)
            {
                CTimer pTimer = m_aMsecTimer[i];
                while (pTimer != null)
                {
                    if (strLines.Length > 0)
                    {
                        strLines.Append("\n");
                    }
                    strLines.Append(pTimer.m_pTimerStub.m_strName);

                    pTimer = pTimer.m_pTimerStub.m_poNext;
                }
            }

            for (int i = 0; i < m_oQueMinuteTimer.Size(); i++)
            {
                CTimer pTimer = m_oQueMinuteTimer[i];
                while (pTimer != null)
                {
                    if (strLines.Length > 0)
                    {
                        strLines.Append("\n");
                    }
                    strLines.Append(pTimer.m_pTimerStub.m_strName);

                    pTimer = pTimer.m_pTimerStub.m_poNext;
                }
            }
            return strLines.ToString();
        }
        public void Update(ulong qwCurrentTime)
        {
            // A time equal to or earlier than the last update does nothing.
            if (qwCurrentTime <= m_qwLastUpdateTime)
            {
                return;
            }
            ulong qwDelta = qwCurrentTime - m_qwLastUpdateTime;
            for (uint time = 1; time <= qwDelta; time++)
            {
                // The counter is advanced before the wrap check. Reaching 60000 therefore moves
                // the front bucket and then fires slot 0 in the same step.
                m_dwMsecTimerStartPos++;
                if (MAX_MSEC_TIMER_ARRAY_COUNT == m_dwMsecTimerStartPos)
                {
                    CTimer pTimer = m_oQueMinuteTimer.Front;
                    CTimer pNextTimer = null;
                    while (pTimer != null)
                    {
                        pNextTimer = pTimer.m_pTimerStub.m_poNext;

                        // 重新设置分钟循环定时器
                        uint dwNextTriggerTime = GetNextTriggerTime(pTimer);
                        _EraseTimer(pTimer);
                        _InsertTimer(pTimer, dwNextTriggerTime);

                        pTimer = pNextTimer;
                    }

                    // Rotating the queue shifts every bucket one index closer; the stored
                    // positions stay valid through Pos2Index.
                    m_oQueMinuteTimer.Pop();
                    m_oQueMinuteTimer.Push(null);
                    m_dwMsecTimerStartPos = 0;
                }

                CTimer pListHead = m_aMsecTimer[m_dwMsecTimerStartPos];
                for (CTimer pTimer = pListHead; pTimer != null; pTimer = m_pNextTimer)
                {
                    m_pNextTimer = pTimer.m_pTimerStub.m_poNext;

                    // The timer is unlinked and rescheduled before its callback runs, so OnTimer
                    // may kill or reset it.
                    _EraseTimer(pTimer);
                    if (pTimer.m_pTimerStub.m_dwRemainCount != uint.MaxValue)
                    {
                        pTimer.m_pTimerStub.m_dwRemainCount--;
                    }

                    if (pTimer.m_pTimerStub.m_dwRemainCount > 0)
                    {
                        // Catch-up within one large update: a repeating timer fires once and is
                        // moved to the first slot after this batch. Example: a 1000 ms batch with
                        // a 100 ms timer firing at step 50 gives slot counter + 951, which is step
                        // 1001.
                        if ((ulong)time + pTimer.m_pTimerStub.m_dwIntervalMsec <= qwDelta)
                        {
                            _InsertTimer(pTimer, m_dwMsecTimerStartPos + (uint)(qwDelta - (time) + 1));
                        }
                        else
                        {
                            _InsertTimer(pTimer, m_dwMsecTimerStartPos + pTimer.m_pTimerStub.m_dwIntervalMsec);
                        }
                    }

                    pTimer.m_pTimerStub.m_dwTriggerCount++;

                    pTimer.OnTimer();
                }
            }

            m_qwLastUpdateTime = qwCurrentTime;
        }
        public bool HasWait(CTimer pTimer)
        {
            if (null == pTimer)
            {
                return false;
            }

            return pTimer.m_pTimerStub.HasWait();
        }
        public uint GetNextTriggerTime(CTimer pTimer)
        {
            if (null == pTimer)
            {
                return uint.MaxValue;
            }

            if (!pTimer.m_pTimerStub.HasWait())
            {
                return uint.MaxValue;
            }

            if (pTimer.m_pTimerStub.m_wMsecArrayPos != ushort.MaxValue)
            {
                // For array timers the result is the slot distance from the current counter.
                // Example: slot 600 at counter 100 gives 500.
                return pTimer.m_pTimerStub.m_wMsecArrayPos - (m_dwMsecTimerStartPos % MAX_MSEC_TIMER_ARRAY_COUNT);
            }

            int nIndex = m_oQueMinuteTimer.Pos2Index(pTimer.m_pTimerStub.m_wMinuteQueuePos);
            // Delay for a minute-queue timer: the rest of this minute, whole minutes for the
            // bucket index, and the offset. Example: set at counter 100 with interval 150000, it
            // lands in bucket 1 with offset 30100, giving 59900 + 60000 + 30100 = 150000.
            uint dwNextTriggerTime = (uint)((MAX_MSEC_TIMER_ARRAY_COUNT - (m_dwMsecTimerStartPos) + (MAX_MSEC_TIMER_ARRAY_COUNT * nIndex)) + pTimer.m_pTimerStub.m_dwMsecOffset);
            return dwNextTriggerTime;
        }
        private bool _EraseTimer(CTimer pTimer)
        {
            if (pTimer == m_pNextTimer)
            {
                m_pNextTimer = pTimer.m_pTimerStub.m_poNext;
            }
            if (ushort.MaxValue != pTimer.m_pTimerStub.m_wMsecArrayPos)
            {
                // Removing the head moves the slot to the next timer, and that timer inherits the
                // tail pointer held in the head's m_poPrev.
                if (m_aMsecTimer[pTimer.m_pTimerStub.m_wMsecArrayPos] == pTimer)
                {
                    m_aMsecTimer[pTimer.m_pTimerStub.m_wMsecArrayPos] = pTimer.m_pTimerStub.m_poNext;
                    if (m_aMsecTimer[pTimer.m_pTimerStub.m_wMsecArrayPos] != null)
                    {
                        m_aMsecTimer[pTimer.m_pTimerStub.m_wMsecArrayPos].m_pTimerStub.m_poPrev = pTimer.m_pTimerStub.m_poPrev;
                    }
                }
                else
                {
                    CTimer pTimerPrev = pTimer.m_pTimerStub.m_poPrev;
                    CTimer pTimerNext = pTimer.m_pTimerStub.m_poNext;
                    pTimerPrev.m_pTimerStub.m_poNext = pTimerNext;
                    if (pTimerNext != null)
                    {
                        pTimerNext.m_pTimerStub.m_poPrev = pTimerPrev;
                    }
                    else
                    {
                        // Removing the tail makes its predecessor the new tail, recorded in the
                        // head's m_poPrev.
                        m_aMsecTimer[pTimer.m_pTimerStub.m_wMsecArrayPos].m_pTimerStub.m_poPrev = pTimerPrev;
                    }
                }
            }
            else
            {
                // Minute-queue timers are unlinked the same way, after turning the stored position
                // into the current bucket index.
                int nIndex = m_oQueMinuteTimer.Pos2Index(pTimer.m_pTimerStub.m_wMinuteQueuePos);
                if (m_oQueMinuteTimer[nIndex] == pTimer)
                {
                    m_oQueMinuteTimer[nIndex] = pTimer.m_pTimerStub.m_poNext;
                    if (m_oQueMinuteTimer[nIndex] != null)
                    {
                        m_oQueMinuteTimer[nIndex].m_pTimerStub.m_poPrev = pTimer.m_pTimerStub.m_poPrev;
                    }
                }
                else
                {
                    CTimer pTimerPrev = pTimer.m_pTimerStub.m_poPrev;
                    CTimer pTimerNext = pTimer.m_pTimerStub.m_poNext;
                    pTimerPrev.m_pTimerStub.m_poNext = pTimerNext;
                    if (pTimerNext != null)
                    {
                        pTimerNext.m_pTimerStub.m_poPrev = pTimerPrev;
                    }
                    else
                    {
                        m_oQueMinuteTimer[nIndex].m_pTimerStub.m_poPrev = pTimerPrev;
                    }
                }
            }

            // Clearing both positions marks the timer as unscheduled for HasWait and KillTimer.
            pTimer.m_pTimerStub.m_poPrev = null;
            pTimer.m_pTimerStub.m_poNext = null;

            pTimer.m_pTimerStub.m_wMsecArrayPos = ushort.MaxValue;
            pTimer.m_pTimerStub.m_wMinuteQueuePos = ushort.MaxValue;

            return true;
        }
        private bool _InsertTimer(CTimer pTimer, uint dwIntervalMsec)
        {
            // dwIntervalMsec定时间隔

            if (dwIntervalMsec < MAX_MSEC_TIMER_ARRAY_COUNT)
            {
                pTimer.m_pTimerStub.m_wMsecArrayPos = (ushort)dwIntervalMsec;
                pTimer.m_pTimerStub.m_dwMsecOffset = 0;
                // 时间间隔在60000以下
                if (m_aMsecTimer[dwIntervalMsec] == null)
                {
                    // A lone timer is its own tail.
                    m_aMsecTimer[dwIntervalMsec] = pTimer;
                    pTimer.m_pTimerStub.m_poPrev = pTimer;
                    pTimer.m_pTimerStub.m_poNext = null;
                }
                else
                {
                    // New timers are appended at the tail, so timers in one slot fire in the order
                    // they were scheduled.
                    CTimer pListTail = m_aMsecTimer[dwIntervalMsec].m_pTimerStub.m_poPrev;
                    m_aMsecTimer[dwIntervalMsec].m_pTimerStub.m_poPrev = pTimer;
                    pTimer.m_pTimerStub.m_poPrev = pListTail;
                    pTimer.m_pTimerStub.m_poNext = null;
                    pListTail.m_pTimerStub.m_poNext = pTimer;
                }
            }
            else
            {
                // >=60000
                int nIndex = (int)((dwIntervalMsec - MAX_MSEC_TIMER_ARRAY_COUNT) / MAX_MSEC_TIMER_ARRAY_COUNT);
                // Example: slot value 90100 gives bucket (90100 - 60000) / 60000 = 0 with offset
                // 30100; at the next wrap it moves to array slot 30100.
                pTimer.m_pTimerStub.m_wMinuteQueuePos = (ushort)m_oQueMinuteTimer.Index2Pos(nIndex);
                pTimer.m_pTimerStub.m_dwMsecOffset = (uint)((dwIntervalMsec - MAX_MSEC_TIMER_ARRAY_COUNT) % MAX_MSEC_TIMER_ARRAY_COUNT);
                if (m_oQueMinuteTimer[nIndex] == null)
                {
                    m_oQueMinuteTimer[nIndex] = pTimer;
                    pTimer.m_pTimerStub.m_poPrev = pTimer;
                    pTimer.m_pTimerStub.m_poNext = null;
                }
                else
                {
                    CTimer pListTail = m_oQueMinuteTimer[nIndex].m_pTimerStub.m_poPrev;
                    m_oQueMinuteTimer[nIndex].m_pTimerStub.m_poPrev = pTimer;
                    pTimer.m_pTimerStub.m_poPrev = pListTail;
                    pTimer.m_pTimerStub.m_poNext = null;
                    pListTail.m_pTimerStub.m_poNext = pTimer;
                }
            }

            return true;
        }
    }
}
