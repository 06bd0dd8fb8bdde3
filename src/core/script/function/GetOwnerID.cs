/*
 * Script function that returns the OwnerID of its unit argument as a uint. Execute zeroes the
 * cached value, resolves the one parameter expression to a CUnit, and copies OwnerID when the unit
 * exists; Value returns the cached number.
 */
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
    /// <summary>
    /// 获得目标的主人脚本函数
    /// </summary>
    [DocumentAttribute(Name = "GetOwnerID",
                       Prototype = "GetOwnerID(var $unit)",
                       Description = "获得目标的主人ID",
                       Return = "单位的数字ID",
                       Parameters = "unit: 要获取的目标",
                       Example = "GetOwnerID($caster)")]
    public class GetOwnerID : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetOwnerID() { }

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
                return ownerID;
            }
        }

        public void Execute(Runtime rt)
        {
            // Cleared first so that a null unit returns 0, never the owner found by an earlier
            // call.
            ownerID = 0;
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);
            if (unit != null)
            {
                ownerID = unit.OwnerID;
            }
        }

        private IExpression[] parameters;
        private uint ownerID;
    }
}
