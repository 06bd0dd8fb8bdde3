/*
 * Script function that asks a unit's learned-skill component to cast the next stage of a skill.
 * Init needs exactly two arguments. Execute reads the caster and the skill ID, narrows the ID to
 * UInt16 and hands it to the component's CastNextSkill. Value throws, so nothing comes back to the
 * script.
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
    /// 施放下一阶段技能
    /// </summary>
    [Document(Name = "CastNextSkill", Prototype = "CastNextSkill(var $caster, var $skillID)", 
        Description = "释放下一阶段技能，如果正在施放独占技能，则会等待当前阶段结束再放",
        Parameters = "caster: 施法者，skillID: 技能ID",
        Example = "CastNextSkill($caster, 100)")]
    public class CastNextSkill : IFunction
    {
        /// <summary>
        /// Scratch fields that every Execute overwrites; they carry nothing between calls.
        /// </summary>
        CUnit caster;
        double skillID;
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
            // The ID is read as a double here, while CastSkill reads it directly as UInt16.
            rt.GetParam<double>(parameters[1], out skillID);

            ILearnedSkill learnedSkill = caster.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (learnedSkill != null)
            {
                // The UInt16 cast drops fractions, so 100.9 becomes 100.
                learnedSkill.CastNextSkill((UInt16)skillID);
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
