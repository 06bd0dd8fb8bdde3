/*
 * Registry of cooldown definitions keyed by a combined ID built from a CoolDownType and a
 * caller-chosen custom ID. Register builds that ID, refuses duplicates, and stores a CoolDownInfo
 * that CoolDownList.StartCoolDown later looks up for its default duration.
 */
using System.Collections.Generic;
using core.utility;
using OBBENOR;
using GameCore;

namespace core.skill {
    public class CoolDownManager {
        public const int InvalidID = 0;
        /// <summary>
        /// Upper limit for customID, computed once in the static constructor and also used as the
        /// mask for the low part of an ID.
        /// </summary>
        public static readonly int MaxID;

        static CoolDownManager() {
            MaxID = BitInfo.Mask(32 - BitInfo.Length(3));
        }

        public bool Init() {
            return true;
        }

        public void UnInit() {
        }

        public int GetCoolDownID(CoolDownType type, int customID) {
            if (customID > MaxID) {
                return InvalidID;
            }
            int shift = 32 - BitInfo.Length(3);
            // A customID above MaxID has already been refused. If the combined value comes to 0,
            // it equals InvalidID, which Register also refuses.
            int id = ((int)type << shift) | (customID & MaxID);
            return id;
        }

        public int Register(CoolDownType type, int customID, uint time, bool saveOffline, bool elapsedOffline) {
            int id = GetCoolDownID(type, customID);
            if (id == InvalidID) {
                return InvalidID;
            }
            CoolDownInfo info = new CoolDownInfo(id, time, saveOffline, elapsedOffline);
            return Register(info);
        }

        /// <summary>
        /// An ID that is already registered is not replaced: the call returns InvalidID and the
        /// first CoolDownInfo stays.
        /// </summary>
        public int Register(CoolDownInfo info) {
            if (cdInfos.ContainsKey(info.ID)) {
                return InvalidID;
            }
            cdInfos[info.ID] = info;
            return info.ID;
        }

        public bool Unregister(int id) {
            if (cdInfos.ContainsKey(id)) {
                cdInfos.Remove(id);
                return true;
            }
            return false;
        }

        public CoolDownInfo GetCoolDownInfo(int id) {
            CoolDownInfo info;
            if (cdInfos.TryGetValue(id, out info) ){
                return info;
            }
            return null;
        }

        private Dictionary<int, CoolDownInfo> cdInfos = new Dictionary<int, CoolDownInfo>();
    }

}
