/*
 * Queues door change events and posts one per tick, oldest first, to the core's event handler. An
 * open event cancels a close event for the same door that is still pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using OBBENOR;

namespace GameCore
{

    class CDoorChangeTimer : CTimer
    {
        private List<CDoorChangeEvent> infoList = new List<CDoorChangeEvent>();

        public CDoorChangeTimer()
        {
        }

        public override void OnTimer()
        {
            if (this.Scene == null)
            {
                return;
            }

            if (infoList.Count == 0)
            {
                return;
            }


            CSingletonCore.Instance().Core.EventHandler.PostEvent(infoList[0]);

            infoList.RemoveAt(0);
        }

        public CScene Scene
        {
            get
            {
                return CSingletonCore.Instance().Core.Scene;
            }
        }

        public void AddEvent(CDoorChangeEvent dEv)
        {
            // An open event for a door with a queued close event removes that close event and is
            // itself dropped. For example, close door 3 queued and then open door 3 means neither
            // is posted. Only the first matching close event is removed.
            if (!dEv.IsClose)
            {
                for (int i = 0; i < infoList.Count; i++)
                {
                    if (infoList[i].IsClose && infoList[i].DoorID == dEv.DoorID)
                    {
                        infoList.RemoveAt(i);
                        return;
                    }
                }                
            }

            infoList.Add(dEv);
        }
    }
}
