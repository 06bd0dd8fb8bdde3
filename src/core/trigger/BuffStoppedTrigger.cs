/*
 * Inverse of the started trigger: activates when a matching buff stops and deactivates when a
 * matching buff starts. The filter is the same: ID first, then type, then every buff when both are
 * zero. The constructor takes buffType as UInt16 and widens it into the UInt32 field.
 */
using System;
using core.buff;

namespace core.trigger
{
    /** @brief Buff停止时(ID?类型)激活触发器 */
    public class BuffStoppedTrigger : Trigger
    {
        BuffList bl;
        UInt16 buffID;
        UInt32 buffType;

        public BuffStoppedTrigger(BuffList bl, UInt16 buffID, UInt16 buffType)
            : base(TriggerType.BuffStopped)
        {
            this.bl = bl;
            this.buffID = buffID;
            this.buffType = buffType;
        }

        protected override bool OnInstalling()
        {
            bl.OnBuffStopped += new System.Action<IBuffWrapper>(bl_OnBuffStop);
            bl.OnBuffStarted += new System.Action<IBuffWrapper>(bl_OnBuffStart);

            IBuffWrapper bw = null;
            if (buffID != 0)
                bw = bl.FindBuffByID(buffID);
            else if (buffType != 0)
                bw = bl.FindBuffByType(buffType);
            // Activates at install when no matching buff is found, treating absence as already
            // stopped. With both filters zero, bw stays null, so this always activates, with null
            // data.
            if (bw == null)
                Activate(bw);

            return true;
        }

        void bl_OnBuffStart(IBuffWrapper bw)
        {
            if (bw == null)
                return;
            if (buffID != 0)
            {
                // A matching buff starting again withdraws the activation through Deactivate.
                if (bw.Buff.ID == buffID)
                    Deactivate();
            }
            else if (buffType == 0 || bw.Buff.Type == buffType)
                Deactivate();
        }

        void bl_OnBuffStop(IBuffWrapper bw)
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
            bl.OnBuffStarted -= new System.Action<IBuffWrapper>(bl_OnBuffStart);
            bl.OnBuffStopped -= new System.Action<IBuffWrapper>(bl_OnBuffStop);
            return true;
        }
    }
}
