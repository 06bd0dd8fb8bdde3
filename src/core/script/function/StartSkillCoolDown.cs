/*
 * Script function that starts both cooldowns of a skill on a unit. It resolves the skill ID
 * through the caster's SkillManager, then passes the skill's own cooldown ID and its shared
 * cooldown ID to the unit's CoolDownList component. Unlike SkillHeal and SummonUnit, it runs
 * whatever the current process stage is.
 */
using System;
using core.script.expression;
using GameCore;
using core.unit;
using core.skill;

namespace core.script.function
{
    [Document(Name = "StartSkillCoolDown", Prototype = "StartSkillCoolDown(var $caster, var $id)",
        Description = "开始目标的技能CD",
        Parameters = "caster: 目标；id: 技能ID",
        Example = "StartSkillCoolDown($caster, 101)")]
    public class StartSkillCoolDown : IExpression, IFunction
    {
        private IExpression[] parameters;

        public StartSkillCoolDown()
        {

        }

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            CUnit caster;
            rt.GetParam(parameters[0], out caster);
            ushort skillID;
            rt.GetParam(parameters[1], out skillID);

            // An unknown skill ID or a unit with no CoolDownList makes the call do nothing, with
            // no log entry.
            Skill skill = caster.Core.SkillManager.Find(skillID);
            if (skill != null)
            {
                CoolDownList coolDownList = caster.GetComponent(EUnitComponentType.CoolDownList) as CoolDownList;
                if (coolDownList != null)
                {
                    // The skill's own cooldown is started with both extra arguments 0, while the
                    // shared one gets skill.SharedCoolDown as its second argument.
                    coolDownList.StartCoolDown(skill.CoolDownID, 0u, 0u);
                    coolDownList.StartCoolDown(skill.SharedCoolDownID, skill.SharedCoolDown, 0u);
                }
            }
        }

        public object GenericValue
        {
            get
            {
                throw new NotImplementedException();
            }
        }


        public object Value
        {
            get { throw new NotImplementedException(); }
        }
    }
}
