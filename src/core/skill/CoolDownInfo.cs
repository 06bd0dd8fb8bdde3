/*
 * Record of one registered cooldown: its combined ID, duration and two offline flags, all set only
 * in the constructor. CoolDownManager stores these, and CoolDownList reads Time as a default
 * duration.
 */
using core.utility;
using OBBENOR;
using GameCore;

namespace core.skill {
    public class CoolDownInfo {
        public CoolDownInfo(int id, uint time, bool saveOffline, bool elapsedOffline) {
            ID = id;
            Time = time;
            SaveOffline = saveOffline;
            ElapsedOffline = elapsedOffline;
        }

        public int ID { get; private set; }
        public uint Time { get; private set; }
        public bool SaveOffline { get; private set; }
        public bool ElapsedOffline { get; private set; }

    }
}
