/*
 * Script function that returns the ENpcType of a unit argument, read from the unit's NpcType
 * property. Init takes exactly one expression, Execute resolves it and caches the type, and Value
 * returns the cached enum boxed as an object.
 */
using core.script.expression;
using core.script.statement;
using GameCore;
using core.skill;
using core.unit;

namespace core.script.function
{
    /// <summary>
    /// 获得一个NPC的类型
    /// </summary>
    [DocumentAttribute(Name = "GetNpcType",
                       Prototype = "GetNpcType(var $npc)",
                       Description = "获得目标NPC的类型",
                       Return = "ENpcType枚举",
                       Parameters = "npc: 要获取的目标",
                       Example = "GetNpcType($target)")]
    public class GetNpcType : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetNpcType() { }

        /// <summary>
        /// Any argument count other than one makes Init return false.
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
                return unitType;
            }
        }

        public void Execute(Runtime rt)
        {
            CUnit unit;
            // A null unit yields the default type. Non-NPC units return whatever NpcType holds.
            rt.GetParam<CUnit>(parameters[0], out unit);
            unitType = unit != null ? unit.NpcType : default(ENpcType);
        }

        private IExpression[] parameters;
        /// <summary>
        /// Keeps the last computed type. Before the first Execute it holds the enum's default
        /// value.
        /// </summary>
        private ENpcType unitType;
    }
}
