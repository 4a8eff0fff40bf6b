/*
 * Keeps a time-ordered queue of `CEvent`s and releases them once the core's frame begin time
 * reaches their scheduled key. `PostEvent` files each event under frame time plus its delay, and
 * `Update` fires every due key in ascending order before removing those keys. `ClearUnitEvent`
 * drops every event bound to a unit and keeps unbound ones. `Update` and `ClearUnitEvent` share
 * the scratch lists and clear them before use.
 */
using System.Collections.Generic;
using System.Linq;
namespace GameCore
{
	public class CEventProcessor
	{
		public CCore m_poCore;
		
		/// <summary>
		/// Keys are absolute execution times. Within one key, events keep the order in which they
		/// were posted.
		/// </summary>
		public SortedDictionary<uint, List<CEvent>> m_oMapTime2Events = new SortedDictionary<uint, List<CEvent>>();
		public List<uint> oVecRemove = new List<uint>();
		
		public List<CEvent> oVecRemoveEvent = new List<CEvent>();
		
		public CEventProcessor(CCore poCore)
		{
			m_poCore = poCore;
		}
		
		/// <summary>
		/// Works in two passes and defers key removal, because removing from a `List` or
		/// `SortedDictionary` while it is being enumerated throws. Lists left empty have their keys
		/// removed after the loop.
		/// </summary>
		public void ClearUnitEvent()
		{
			oVecRemove.Clear();
			oVecRemoveEvent.Clear();
			foreach (KeyValuePair<uint, List<CEvent>> kv in m_oMapTime2Events)
			{
				List<CEvent> oVec = kv.Value;
				oVecRemoveEvent.Clear();
				for (int i=0; i<oVec.Count; ++i)
				{
					CEvent poEvent = oVec[i];
					if (poEvent.Entity != null)
					{
						oVecRemoveEvent.Add(poEvent);
					}
				}
				
				for (var i=0; i<oVecRemoveEvent.Count; ++i)
				{
					CEvent poEvent = oVecRemoveEvent[i];
					if (poEvent.Entity != null)
					{
						oVec.Remove(poEvent);
					}
				}
				
				if (oVec.Count == 0)
				{
					oVecRemove.Add(kv.Key);
				}
			}
			
			for (var i=0; i<oVecRemove.Count; ++i)
			{
				m_oMapTime2Events.Remove(oVecRemove[i]);
			}
		}
		
		public void PostEvent(CEvent poEvent)
		{
			uint thisTime = m_poCore.FrameBeginTime;
			uint executeTime = poEvent.DuelTime + thisTime;
			if (m_oMapTime2Events.ContainsKey(executeTime))
			{
				m_oMapTime2Events[executeTime].Add(poEvent);
			}
			else
			{
				List<CEvent> oEvents = new List<CEvent>();
				oEvents.Add(poEvent);
				m_oMapTime2Events.Add(executeTime, oEvents);
			}
			
		}
		
		public void Update()
		{
			oVecRemove.Clear();
			uint thisTime = m_poCore.FrameBeginTime;
			// Works on a snapshot, so handlers may post new events without breaking iteration.
			// Events appended to a list that is being processed are still handled, because the
			// snapshot holds the same `List` and its `Count` is re-read.
			KeyValuePair<uint, List<CEvent>>[] kvs = m_oMapTime2Events.ToArray();
			for (int i=0; i<kvs.Length; ++i)
			{
				// The keys ascend, so the first future key ends the scan. For example, with keys
				// 90, 100 and 110 at time 100, the events at 90 and 100 fire and the event at 110
				// waits.
				if (kvs[i].Key > thisTime)
				{
					break;
				}
				for (int j=0; j<kvs[i].Value.Count; ++j)
				{
					CEvent poEvent = kvs[i].Value[j];
                    _HandleEvent(poEvent);
				}
				oVecRemove.Add(kvs[i].Key);
			}
			for (int i=0; i<oVecRemove.Count; ++i)
			{
				m_oMapTime2Events.Remove(oVecRemove[i]);
			}
		}

        void _HandleEvent(CEvent poEvent)
        {
            // A unit with a handler gets its own events. Unit-leave events, unbound events and
            // units without a handler all go to `CCore.HandleEvent`.
            if (poEvent.Entity != null && poEvent.Entity.OnEventHandler != null && poEvent.EventType != EEventType.EVENT_UNIT_LEAVE)
            {
                poEvent.Entity.OnEventHandler(poEvent);
            }
            else
            {
                m_poCore.HandleEvent(poEvent);
            }
        }
	}
}
