/*
 * Script function that heals a target unit and reports the HP actually gained. Execute reads
 * caster, target, heal value and presentation ID from the four arguments that Init checked. It
 * scales the heal by the target's ATTR_DAMAGE_COEF, posts a SkillHealMessage through the caster's
 * dispatcher and logs the change. The HP delta is kept so Value can return it after Execute.
 */
using System;
using core.script.expression;
using GameCore;
using core.unit;
using core.message;
using core.skill;
using core.process;

namespace core.script.function
{
    [Document(Name = "SkillHeal", 
        Prototype = "SkillHeal(var $caster, var $target, var $healValue, var $presentID)",
        Description = "治疗目标",
        Return = "目标的HP变化",
        Parameters = "caster: 施法者，target: 被治疗目标，healValue: 治疗值，presentID: 表现ID",
        Example = "SkillHeal($caster, $target, 100, 110)")]
    public class SkillHeal : IExpression, IFunction
    {
        /// <summary>
        /// HP gained by the last Execute; it is reset to 0 first, so every early exit reports 0.
        /// </summary>
        private int hpChanged;
        private IExpression[] parameters;

        public SkillHeal()
        {

        }

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 4)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            hpChanged = 0;

            Process curProcess = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            if ((curProcess is CastSkillProcess) && (curProcess as CastSkillProcess).Stage == SkillSource.Server)
            { // 为客户端和服务器的逻辑差异导致的问题，需要服务器的流程中断执行
                return;
            }

            CUnit caster;
            rt.GetParam(parameters[0], out caster);

            CUnit target;
            rt.GetParam(parameters[1], out target);

            int healValue;
            rt.GetParam(parameters[2], out healValue);
            if (caster == null || target == null)
            {
                return;
            }

            // Values below 1, including zero and negatives, are raised to 1, so the base amount is
            // always positive.
            if (healValue < 1)
            {
                healValue = 1;
            }

            int presentID;
            rt.GetParam(parameters[3], out presentID);
			
            IAttributes attr = target.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (attr != null)
            {
                int hp = attr[EAttribute.ATTR_HP];
                // The coefficient is in units of 1/10000: healValue 100 with coefficient 15000
                // adds (int)(100 * 15000 / 10000.0) = 150, and the cast drops any fraction toward
                // zero.
                attr[EAttribute.ATTR_HP] += (int)((double)healValue * (double)attr[EAttribute.ATTR_DAMAGE_COEF] / 10000d);
                // Taken as the before-and-after difference of the stored attribute rather than as
                // the computed amount.
                hpChanged = attr[EAttribute.ATTR_HP] - hp;
                // The message carries the clamped base healValue, not the scaled hpChanged.
                Message healMsg = new SkillHealMessage(caster, target, healValue, presentID);
                caster.Core.MessageDispatcher.PostMessage(healMsg);

                OBBENOR.CLogProcessor.Instance().LOG_DBG("{0} heal target {1}, value {2}",
                                                        caster.UnitID, target.UnitID, hpChanged);
            }

        }

        public object Value
        {
            get
            {
                return hpChanged;
            }
        }


    }
}
