/*
 * Script function that casts a skill at once through the component's CastSkillImmediately rather
 * than CastSkill. Init needs exactly two arguments. Execute reads the caster and a UInt16 skill
 * ID. It returns quietly when the caster is null or has no learned-skill component, and otherwise
 * hands the ID over. Value throws.
 */
namespace core.script.function
{
    using System;
    using core.script.expression;
    using core.script.statement;
    using GameCore;
    using core.unit;
    using core.process;
    using core.skill;

    /// <summary>
    /// 立即施放技能（用在死亡触发的技能上，如果直接用CastSkill，可能会延时，导致死掉）
    /// </summary>
    [Document(Name = "CastSkillImmediately", Prototype = "CastSkillImmediately(var $caster, var $skillID)", 
        Description = "立即释放技能（一般用在死亡触发放技能，平时就用CastSkill好了），如果正在施放不可中断的独占技能，则会失败",
        Parameters = "caster: 施法者，skillID: 技能ID",
        Example = "CastSkillImmediately($caster, 100)")]
    public class CastSkillImmediately : IFunction
    {
        /// <summary>
        /// Scratch fields that every Execute overwrites.
        /// </summary>
        CUnit caster;
        UInt16 skillID;
        IExpression[] parameters;

        #region IFunction Members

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
            rt.GetParam<CUnit>(parameters[0], out caster);
            rt.GetParam<UInt16>(parameters[1], out skillID);

            // A null caster ends the call here, before GetComponent is reached.
            if (caster == null)
            {
                return;
            }

            ILearnedSkill learnedSkill = caster.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (learnedSkill != null)
            {
                learnedSkill.CastSkillImmediately(skillID);
            }
        }

        public object Value
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        #endregion
    }
}
