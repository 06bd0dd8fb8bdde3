/*
 * Script function that teaches a unit a skill: unless the current process is a CastSkillProcess in
 * the SkillSource.Server stage, Execute reads the unit, a ushort skill ID and a ushort level,
 * fetches the unit's LearnedSkill component and calls LearnSkill on it. Value is always null.
 */
using GameCore;
using core.skill;
using core.unit;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    [DocumentAttribute(Name = "LearnSkill", Prototype = "LearnSkill(var $unit, var $id, var $level)",
        Description = "学习技能", Parameters = "unit: 目标；id: 技能id；level: 技能等级", Example = "LearnSkill($target, 1, 1)")]
    public class LearnSkill : IFunction
    {
        IExpression[] parameters;

        #region IExpression 成员

        public object Value
        {
            get { return null; }
        }

        #endregion

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 3)
                return false;

            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            var proc = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            // The Server-stage check comes first, so in that stage none of the argument
            // expressions run.
            if (proc is global::core.process.CastSkillProcess && (proc as global::core.process.CastSkillProcess).Stage == global::core.skill.SkillSource.Server)
            {
                return;
            }

            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);
            ushort id;
            rt.GetParam<ushort>(parameters[1], out id);
            ushort level;
            rt.GetParam<ushort>(parameters[2], out level);

            // All three arguments are evaluated before this component lookup.
            ILearnedSkill ls = unit.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;

            ls.LearnSkill(id, level);
        }
    }
}
