/*
 * Script function that spends the skill energy tied to a skill ID through the caster's
 * learned-skill component. Init needs exactly two arguments. Execute reads the caster and a UInt16
 * skill ID and calls ConsumeSP with the ID, so the component, not the script, decides the amount.
 * Unlike AddSP, it neither skips the Server stage nor moves bullets or traps to their owner. Value
 * throws.
 */
namespace core.script.function
{
    using System;
    using core.script.expression;
    using core.script.statement;
    using GameCore;
    using core.process;
    using core.unit;
    using core.skill;

    /// <summary>
    /// 消耗技能能量
    /// </summary>
    [Document(Name = "ConsumeSP", Prototype = "ConsumeSP(var $caster, var $skillID)",
        Description = "消耗技能能量", Parameters = "caster: 施法者，skillID: 技能ID",
        Example = "ConsumeSP($caster, 100)")]
    public class ConsumeSP : IFunction
    {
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
            CUnit caster;
            rt.GetParam<CUnit>(parameters[0], out caster);
            UInt16 skillID;
            rt.GetParam<UInt16>(parameters[1], out skillID);

            // Without a learned-skill component nothing is consumed.
            ILearnedSkill learnedSkill = caster.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (learnedSkill != null)
            {
                learnedSkill.ConsumeSP(skillID);                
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
