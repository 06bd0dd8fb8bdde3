/*
 * Script function that gives the SP awarded for a unit's death: the unit template's DeadSP, halved
 * when the current map type is EMT_OFFLINE_ARENA or EMT_REAL_ARENA. The result is held as an int
 * and returned boxed as a double.
 */
using core.script.expression;
using core.script.statement;
using GameCore;
using core.skill;
using core.process;
using core.unit;

namespace core.script.function
{
    /// <summary>
    /// 获得某目标死亡时该奖励的SP
    /// </summary>
    [DocumentAttribute(Name = "GetUnitDeadSP",
                       Prototype = "GetUnitDeadSP(var $unit)",
                       Description = "获得目标死亡时攻击者可以获得的SP值",
                       Return = "SP数值",
                       Parameters = "unit: 死亡的目标",
                       Example = "GetUnitDeadSP($target)")]
    public class GetUnitDeadSP : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetUnitDeadSP() { }

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
            {
                return false;
            }
            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            CUnit deadUnit;
            rt.GetParam<CUnit>(parameters[0], out deadUnit);

            // The reward is the template's fixed DeadSP. The unit's current state does not affect
            // it. A missing unit gives 0.
            sp = deadUnit != null ? deadUnit.UnitTemplate.DeadSP : 0;

            // The map type is read from the core's scene rather than from the dead unit. Halving
            // uses integer division: a DeadSP of 25 gives 12 in an arena, and 1 gives 0.
            switch (CSingletonCore.Instance().Core.Scene.MapCfg.MapType)
            {
                case EMapType.EMT_OFFLINE_ARENA:
                case EMapType.EMT_REAL_ARENA:
                    sp /= 2;
                    break;
                default:
                    break;
            }
        }

        public object Value
        {
            get
            {
                return (double)sp;
            }
        }

        /// <summary>
        /// Kept as an int so that the arena division truncates; the Value getter converts it to a
        /// double for scripts.
        /// </summary>
        private int sp;
        private IExpression[] parameters;
    }
}
