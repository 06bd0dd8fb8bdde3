/*
 * Activates when a buff list reports that a matching buff is about to start. It uses the same
 * filter as the started trigger: ID first, then type, then every buff. It subscribes to the
 * starting event only, so it never deactivates and ignores buffs already present at install.
 */
using System;
using core.buff;

namespace core.trigger
{
    /** @brief Buff将激活时(ID?类型)激活触发器 */
    public class BuffStartingTrigger : Trigger
    {
        BuffList bl;
        UInt16 buffID;
        UInt32 buffType;

        public BuffStartingTrigger(BuffList bl, UInt16 buffID, UInt32 buffType)
            : base(TriggerType.BuffStarting)
        {
            this.bl = bl;
            this.buffID = buffID;
            this.buffType = buffType;
        }

        protected override bool OnInstalling()
        {
            bl.OnBuffStarting += new System.Action<IBuffWrapper>(bl_OnBuffStart);
            return true;
        }

        void bl_OnBuffStart(IBuffWrapper bw)
        {
            if (bw == null)
                return;
            // buffType is consulted only when buffID is 0.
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
            bl.OnBuffStarting -= new System.Action<IBuffWrapper>(bl_OnBuffStart);
            return true;
        }
    }
}
