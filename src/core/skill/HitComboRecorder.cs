/*
 * Keeps a hit counter for its owner unit. On every AddCombo or SetCombo it posts a
 * SkillHitComboMessage with the count through the core's MessageDispatcher. Timing uses the core's
 * FrameBeginTime, so hits in the same frame share one timestamp.
 */
using core.unit;
using OBBENOR;
using GameCore;

namespace core.skill {
    /// <summary>
    /// 技能连击计算：在MaxComboDuration内连续击中时累加连击值，
    /// 超时则重新从1开始，并发出携带连击值的HitCombo消息。
    /// </summary>
    public class HitComboRecorder : IUnitComponent {
        public HitComboRecorder() {
        }

        public EUnitComponentType Type {
            get { return EUnitComponentType.HitComboRecorder; }
        }

        public CUnit Owner { get; private set; }

        public uint HitCombo { get; private set; }

        public bool Init(CUnit unit) {
            Owner = unit;
            return true;
        }

        public void UnInit() {
            Owner = null;
            HitCombo = 0;
            lastHitTime = 0;
        }

        public void AddCombo() {
            uint time = Owner.Core.FrameBeginTime;
            // The difference is unsigned: a gap above 5000 resets the combo to 1, and 5000 or less
            // adds one. Example: after a hit at 10000, a hit at 14000 adds one, while a hit at
            // 16000 restarts at 1. Because lastHitTime starts at 0, the first hit resets once
            // FrameBeginTime passes 5000.
            if (time - lastHitTime > MaxComboDuration) {
                CLogProcessor.Instance().LOG_DBG("Combo timeout: {0}", time - lastHitTime);
                HitCombo = 1;
            } else {
                ++HitCombo;
            }
            lastHitTime = time;
            SkillHitComboMessage msg = new SkillHitComboMessage(Owner, HitCombo);
            Owner.Core.MessageDispatcher.PostMessage(msg);
        }

        /// <summary>
        /// Leaves lastHitTime alone, so the next AddCombo still measures from the last real hit.
        /// </summary>
        public void SetCombo(uint combo) {
            HitCombo = combo;
            SkillHitComboMessage msg = new SkillHitComboMessage(Owner, HitCombo);
            Owner.Core.MessageDispatcher.PostMessage(msg);
        }

        private uint lastHitTime;
        public const uint MaxComboDuration = 5000;

        public void PostInit() {
        }
    }
}
