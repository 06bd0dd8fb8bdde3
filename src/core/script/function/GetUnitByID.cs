/*
 * Script function that finds a unit by its numeric ID. Execute first asks the core's UnitFactory
 * and, if that yields null, falls back to the account's battle hero units. Value is therefore null
 * only when neither source has a unit with that ID.
 */
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
    /// <summary>
    /// 查找一个目标单位
    /// </summary>
    [DocumentAttribute(Name = "GetUnitByID",
                       Prototype = "GetUnitByID(var $unitid)",
                       Description = "通过ID获得指定的目标",
                       Return = "Unit对象",
                       Parameters = "unitid：需要获得的目标ID",
                       Example = "GetUnitByID(100)")]
    public class GetUnitByID : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetUnitByID() { }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="parameters">参数表达式array</param>
        /// <returns>成功返回true, 失败返回false</returns>
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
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
                return unit;
            }
        }

        public void Execute(Runtime rt)
        {
            uint unitId;
            rt.GetParam<uint>(parameters[0], out unitId);
            unit = CSingletonCore.Instance().Core.UnitFactory.GetUnit(unitId);
            if (unit == null)
            {
                // Runs only when the factory has no match, so a unit known to both sources is
                // always the factory's.
                unit = CSingletonCore.Instance().Core.Account.GetBattleHeroUnitByUnitID(unitId);
            }
        }

        private IExpression[] parameters;
        /// <summary>
        /// Overwritten on every Execute, so no result carries over from earlier calls.
        /// </summary>
        private CUnit unit;
    }
}
