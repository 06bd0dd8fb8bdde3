/*
 * Script function that returns the EBattleRelation between two units, as computed by the first
 * unit's GetRelation against the second. Both arguments are read as CUnit on every Execute, the
 * result is cached, and Value returns it until the next Execute.
 */
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
    /// <summary>
    /// 获取一个目标与另一个目标的阵营关系
    /// </summary>
    [DocumentAttribute(Name = "GetRelation",
                       Prototype = "GetRelation(var $unit1, var $unit2)",
                       Description = "获取两个目标的阵营关系",
                       Return = "EBattleRelation阵营关系枚举",
                       Parameters = "unit1: 目标1， unit2: 目标2",
                       Example = "GetRelation($caster, $target)")]
    public class GetRelation : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetRelation() { }

        /// <summary>
        /// Exactly two arguments are required. Their order matters, because the relation is always
        /// asked of the first unit.
        /// </summary>
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public object Value
        {
            get
            {
                return relation;
            }
        }

        public void Execute(Runtime rt)
        {
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);

            CUnit targetUnit;
            rt.GetParam<CUnit>(parameters[1], out targetUnit);

            // A null first unit gives the default relation. A null second unit is passed through
            // to GetRelation unchecked.
            if (unit != null)
            {
                relation = unit.GetRelation(targetUnit);
            }
            else
            {
                relation = default(EBattleRelation);
            }
        }

        /// <summary>
        /// Before any Execute this holds the enum's default value, the same value that a null first
        /// unit produces.
        /// </summary>
        private EBattleRelation relation;
        private IExpression[] parameters;
    }
}
