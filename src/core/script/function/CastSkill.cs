/*
 * Script function that asks a unit's learned-skill component to cast a skill by ID. Init needs
 * exactly two arguments. Execute reads the caster and the ID as UInt16 and passes the ID to the
 * component's CastSkill when the component exists. Value throws, and this call reports nothing
 * back, so the component alone decides whether the cast happens.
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
    /// 施放技能
    /// </summary>
    [Document(Name = "CastSkill", Prototype = "CastSkill(var $caster, var $skillID)", 
        Description = "释放技能，如果正在施放不可中断的独占技能，则会失败",
        Parameters = "caster: 施法者，skillID: 技能ID",
        Example = "CastSkill($caster, 100)")]
    public class CastSkill : IFunction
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

            // A caster without a learned-skill component makes the call do nothing.
            ILearnedSkill learnedSkill = caster.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (learnedSkill != null)
            {
                learnedSkill.CastSkill(skillID);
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
