/*
 * Script function that returns the faction ID of its one unit argument, or 0 when the argument is
 * null. Init keeps the single expression, Execute resolves it and caches the ushort ID, and Value
 * returns that cached number.
 */
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
    /// <summary>
    /// 获得一个目标的阵营ID脚本函数
    /// </summary>
    [DocumentAttribute(Name = "GetFactionID",
                       Prototype = "GetFactionID(var $unit)",
                       Description = "获取目标的阵营ID",
                       Parameters = "unit: 目标",
                       Example = "GetFactionID($target)")]
    public class GetFactionID : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetFactionID() { }

        /// <summary>
        /// Returning false for any count other than one is the only check made here. The argument's
        /// type is tested only when Execute reads it.
        /// </summary>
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
                return factionID;
            }
        }

        /// <summary>
        /// A null unit sets factionID to 0, so 0 is returned.
        /// </summary>
        public void Execute(Runtime rt)
        {
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);
            if (unit != null)
            {
                factionID = unit.FactionID;
            }
            else
            {
                factionID = 0;
            }
        }

        private IExpression[] parameters;
        /// <summary>
        /// Holds the result between Execute and Value; it is 0 before the first Execute.
        /// </summary>
        private ushort factionID;
    }
}
