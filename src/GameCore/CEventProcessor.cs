/*
 * Holds delayed events in a time-sorted queue and delivers them once the core's frame clock
 * reaches their due time. PostEvent turns an event's delay into an absolute due time. Update
 * drains every due bucket in ascending order each frame, and _HandleEvent routes each event to its
 * unit's handler or to the core.
 */
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

namespace GameCore
{
    public class CEventProcessor
    {
        private CCore m_poCore;

        public CEventProcessor(CCore poCore)
        {
            m_poCore = poCore;
        }

        /// <summary>
        /// Drops every queued event that has a unit, keeping unit-less ones such as chat events,
        /// then deletes the buckets left empty. Keys are collected first and removed after the loop
        /// because the dictionary cannot change while it is being enumerated.
        /// </summary>
        public void ClearUnitEvent()
        {
            oVecRemove.Clear();
            oVecRemoveEvent.Clear();
            foreach (var pair in m_oMapTime2Events)
            {
                List<CEvent> oVecEvent = pair.Value;
                oVecRemoveEvent.Clear();
                for (int i = 0; i < oVecEvent.Count; ++i)
                {
                    CEvent poEvent = oVecEvent[i];
                    if (poEvent.Entity != null)
                    {
                        oVecRemoveEvent.Add(poEvent);
                    }
                }
                for (int i = 0; i < oVecRemoveEvent.Count; ++i)
                {
                    CEvent poEvent = oVecRemoveEvent[i];
                    if (poEvent.Entity != null)
                    {
                        oVecEvent.Remove(poEvent);
                    }
                }
                if (oVecEvent.Count == 0)
                {
                    oVecRemove.Add(pair.Key);
                }
            }
            for (int i = 0; i < oVecRemove.Count; ++i)
            {
                m_oMapTime2Events.Remove(oVecRemove[i]);
            }
        }

        public void PostEvent(CEvent poEvent)
        {
            uint dwDuelTime = m_poCore.FrameBeginTime;
            // Due time is frame begin plus delay, e.g. 5000 + 1 = 5001. Events with equal due
            // times share one list and fire in posting order.
            uint dwEventTime = poEvent.DuelTime + dwDuelTime;
            if (m_oMapTime2Events.ContainsKey(dwEventTime))
            {
                m_oMapTime2Events[dwEventTime].Add(poEvent);
            }
            else
            {
                List<CEvent> oVecEvent = new List<CEvent>();
                oVecEvent.Add(poEvent);
                m_oMapTime2Events.Add(dwEventTime, oVecEvent);
            }
        }

        public void Update()
        {
            oVecRemove.Clear();
            uint dwTime = m_poCore.FrameBeginTime;
            // Takes a snapshot so handlers may post during dispatch. A new due time is absent from
            // the snapshot and waits for the next Update, while an event appended to a bucket
            // being drained is still handled because Count is reread on each pass.
            var aKVPairs = m_oMapTime2Events.ToArray();
            for (int i = 0; i < aKVPairs.Length; ++i)
            {
                if (aKVPairs[i].Key <= dwTime)
                {
                    for (int j = 0; j < aKVPairs[i].Value.Count; ++j)
                    {
                        CEvent poEvent = aKVPairs[i].Value[j];
                        _HandleEvent(poEvent);
                    }
                    oVecRemove.Add(aKVPairs[i].Key);
                }
                else
                {
                    // Keys ascend, so the first future key ends the scan.
                    break;
                }
            }
            for (int i = 0; i < oVecRemove.Count; ++i)
            {
                m_oMapTime2Events.Remove(oVecRemove[i]);
            }
        }

        private void _HandleEvent(CEvent poEvent)
        {
            if (poEvent.Entity != null && poEvent.Entity.OnEventHandler != null && poEvent.EventType != EEventType.EVENT_UNIT_LEAVE)
            {
                poEvent.Entity.OnEventHandler(poEvent);
            }
            else
            {
                m_poCore.HandleEvent(poEvent);
            }
        }

        private SortedDictionary<uint, List<CEvent>> m_oMapTime2Events = new SortedDictionary<uint, List<CEvent>>();
        private List<uint> oVecRemove = new List<uint>();
        private List<CEvent> oVecRemoveEvent = new List<CEvent>();
    }

}
