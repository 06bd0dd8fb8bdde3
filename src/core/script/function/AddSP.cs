/*
 * Script function that adds skill energy (SP) to a unit through its learned-skill component. Init
 * requires exactly two arguments: the unit and the amount. Execute first returns early when the
 * current process is a cast-skill process in the Server stage. Otherwise it reads both arguments,
 * moves bullets and traps to their owner, and passes the amount to AddSP. The call has no result,
 * because Value always throws.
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
    /// 增加SP
    /// </summary>
    [Document(Name = "AddSP", Prototype = "AddSP(var $unit, var $value)",
        Description = "增加技能能量值", Parameters = "unit: 目标，value: 能量值", Example = "AddSP($caster, 10)")]
    public class AddSP : IFunction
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
            Process process = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            if (process is CastSkillProcess &&
                (process as CastSkillProcess).Stage == SkillSource.Server)
            {
                // 客户端不用执行，因为服务器会传一个更改属性的协议过来
                return;
            }

            CUnit caster;
            rt.GetParam<CUnit>(parameters[0], out caster);

            double value;
            // The amount arrives as a double and is cast to uint below, so fractions are
            // truncated: 10.7 adds 10.
            rt.GetParam<double>(parameters[1], out value);

            // Bullets and traps give SP to their owner and do nothing when ownerless. Unlike
            // AddHitCombo, follow units are not redirected and keep the SP themselves.
            if (caster.NpcType == ENpcType.ENT_BULLET ||
                caster.NpcType == ENpcType.ENT_TRAP)
            {
                if (caster.Owner == null)
                {
                    return;
                }

                caster = caster.Owner;
            }

            // A unit with no learned-skill component receives nothing.
            ILearnedSkill skill = caster.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (skill != null)
            {
                skill.AddSP((uint)value);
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
