/*
 * Activates when a matching buff starts on a buff list and deactivates when a matching buff stops.
 * A nonzero buffID matches by ID only. Otherwise a nonzero buffType matches by type, and both zero
 * match every buff. Installing also activates if a matching buff is already on the list.
 */
using System;
using core.buff;

namespace core.trigger
{
    /** @brief Buff启动时(ID?类型)激活触发器 */
    public class BuffStartedTrigger : Trigger
    {
        BuffList bl;
        UInt16 buffID;
        UInt32 buffType;

        public BuffStartedTrigger(BuffList bl, UInt16 buffID, UInt32 buffType)
            : base(TriggerType.BuffStarted)
        {
            this.bl = bl;
            this.buffID = buffID;
            this.buffType = buffType;
        }

        protected override bool OnInstalling()
        {
            bl.OnBuffStarted += new System.Action<IBuffWrapper>(bl_OnBuffStart);
            bl.OnBuffStopped += new System.Action<IBuffWrapper>(bl_OnBuffStop);

            IBuffWrapper bw = null;
            // With both filters zero, no lookup is made, so install never activates even if buffs
            // are present.
            if (buffID != 0)
                bw = bl.FindBuffByID(buffID);
            else if (buffType != 0)
                bw = bl.FindBuffByType(buffType);
            if (bw != null)
                Activate(bw);

            return true;
        }

        void bl_OnBuffStop(IBuffWrapper bw)
        {
            if (bw == null)
                return;
            // Same filter as bl_OnBuffStart, so start and stop events pair up for each matching
            // buff.
            if (buffID != 0)
            {
                if (bw.Buff.ID == buffID)
                    Deactivate();
            }
            else if (buffType == 0 || bw.Buff.Type == buffType)
                Deactivate();
        }

        void bl_OnBuffStart(IBuffWrapper bw)
        {
            if (bw == null)
                return;
            if (buffID != 0)
            {
                if (bw.Buff.ID == buffID)
                    Activate(bw);
            }
            else if (buffType == 0 || bw.Buff.Type == buffType)
                Activate(bw);
        }

        protected override bool OnUninstalling()
        {
            // Removal order does not matter; each new delegate matches the one added because
            // delegates compare by target and method.
            bl.OnBuffStopped -= new System.Action<IBuffWrapper>(bl_OnBuffStop);
            bl.OnBuffStarted -= new System.Action<IBuffWrapper>(bl_OnBuffStart);
            return true;
        }
    }
}
