/*
 * Script function that returns the level a unit has learned for a given skill ID. It reads a unit
 * and a ushort skill ID, then queries the unit's LearnedSkill component through the ILearnedSkill
 * interface.
 */
using core.script.expression;
using core.script.statement;
using GameCore;
using core.skill;
using core.unit;

namespace core.script.function
{
    /// <summary>
    /// 获得一个目标已经学习的技能等级
    /// </summary>
    [DocumentAttribute(Name = "GetSkillLevel",
                       Prototype = "GetSkillLevel(var $unit, var $sid)",
                       Description = "获得目标已经学会的技能等级",
                       Return = "技能等级",
                       Parameters = "unit：要获得的目标，sid：要获得的技能ID",
                       Example = "GetSkillLevel($caster, 100)")]
    public class GetSkillLevel : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetSkillLevel() { }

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
            skillLevel = 0;
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);
            ushort sid;
            rt.GetParam<ushort>(parameters[1], out sid);

            // A null unit or a skill ID of 0 skips the component query and leaves the result at 0.
            if (unit != null && sid != 0)
            {
                // The component is fetched on each call, so a level learned after Init is still
                // seen.
                ILearnedSkill hslClient = unit.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
                skillLevel = hslClient.GetSkillLevel(sid);
            }
        }

        public object Value
        {
            get
            {
                return skillLevel;
            }
        }

        private ushort skillLevel;
        private IExpression[] parameters;
    }
}
