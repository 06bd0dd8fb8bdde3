/*
 * Per-unit component that holds the unit's running cooldowns as DelayProcess objects keyed by
 * cooldown ID. StartCoolDown works out the duration, then either attaches a new process to the
 * core's ProcessManager or rewinds the running one. When a process reports it is dead, the
 * state-change handler drops it from cdMap, so the map holds only live cooldowns. Init must run
 * before StartCoolDown, which reads Owner.Core.
 */
using System;
using System.Collections.Generic;
using core.unit;
using core.process;
using core.utility;
using OBBENOR;
using GameCore;

namespace core.skill {
    public class CoolDownList : IUnitComponent {
        public CoolDownList() {
        }

        public CUnit Owner { get; private set; }

        /// <summary>
        /// Zero means "unspecified" for both times. A totalTime of 0 falls back to the running
        /// cooldown's total, or else the registered time, and a leftTime of 0 means a full
        /// cooldown. Example: with a registered time of 3000, StartCoolDown(id) gives 3000/3000,
        /// while StartCoolDown(id, 0, 1000) on a running cooldown keeps its total and leaves 1000.
        /// Returns false for InvalidID, for an unregistered ID with nothing running, or when the
        /// resolved time is 0.
        /// </summary>
        public bool StartCoolDown(int id, uint totalTime = 0, uint leftTime = 0) {
            // invalid ID
            if (id == CoolDownManager.InvalidID) {
                return false;
            }
            // check existed cd
            DelayProcess cd;
            cdMap.TryGetValue(id, out cd);

            // decide time
            if (totalTime == 0) {
                if ( cd == null) {
                    CoolDownInfo info = Owner.Core.CoolDownManager.GetCoolDownInfo(id);
                    if (info == null) {
                        return false;
                    }
                    totalTime = info.Time;
                } else {
                    totalTime = cd.TotalTime;
                }
            }

            if (leftTime == 0) {
                leftTime = totalTime;
            }

            if (leftTime == 0) {
                return false;
            }

            // start a new cd
            if (cd == null) {
                cd = new DelayProcess(totalTime, leftTime);
                cd.Tag = id;
                // Tag carries the ID so the handler can find the map entry to remove.
                cd.OnStateChanged += _CoolDownProcess_OnStateChanged;
                cdMap[id] = cd;
                Owner.Core.ProcessManager.Attach(cd);
                CLogProcessor.Instance().LOG_DBG("Start CD {0}, total time {1}, left time {2}", id, totalTime, leftTime);
            } else {
                cd.TotalTime = totalTime;
                cd.LeftTime = leftTime;
                CLogProcessor.Instance().LOG_DBG("Restart CD {0}, total time {1}, left time {2}", id, totalTime, leftTime);
            }

            return true;
        }

        private void _CoolDownProcess_OnStateChanged(object sender, ProcessStateChangedEventArgs e) {
            DelayProcess cd = sender as DelayProcess;
            if (cd.IsDead) {
                cdMap.Remove((int)cd.Tag);
                CLogProcessor.Instance().LOG_DBG("CD {0} end", cd.Tag);
            }
        }

        public bool StopCoolDown(int id) {
            // check existed cd
            DelayProcess cd;
            if (cdMap.TryGetValue(id, out cd)) {
                CLogProcessor.Instance().LOG_DBG("Stop CD {0}", cd.Tag);
                // Removing the entry after Abort does no harm if the handler has already removed
                // it.
                cd.Abort();
                cdMap.Remove(id);
                return true;
            }
            return false;
        }

        public uint TotalTime(int id) {
            DelayProcess cd;
            if (cdMap.TryGetValue(id, out cd)) {
                return cd.TotalTime;
            }
            return 0;
        }

        public uint LeftTime(int id) {
            DelayProcess cd;
            if (cdMap.TryGetValue(id, out cd)) {
                return cd.LeftTime;
            }
            return 0;
        }

        public bool IsCooling(int id) {
            return LeftTime(id) != 0;
        }

        public void Save() {
        }

        public void Load() {
        }

        public EUnitComponentType Type { get { return EUnitComponentType.CoolDownList; } }

        public bool Init(CUnit unit) {
            Owner = unit;
            return true;
        }

        public void UnInit() {
            // Handlers are detached before Abort, so no handler call can remove from cdMap while
            // this loop is enumerating it.
            foreach (var kvp in cdMap) {
                kvp.Value.OnStateChanged -= _CoolDownProcess_OnStateChanged;
                kvp.Value.Abort();
            }
            cdMap.Clear();
        }

        public void PostInit() {
        }

        private Dictionary<int, DelayProcess> cdMap = new Dictionary<int, DelayProcess>();
    }
}
