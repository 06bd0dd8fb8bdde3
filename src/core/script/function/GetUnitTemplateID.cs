/*
 * Script function returning the template ID of a unit: Execute resolves the one argument to a
 * CUnit and stores UnitTemplate.ID, and Value returns that uint.
 */
using GameCore;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    // GetUnitTemplateID函数(var $unit)
    // 参数：unit：需要获得的目标
    // 返回值: 单位模板ID, 即角色表里面的ID
    // 示例：GetUnitTemplateID($caster)

    [DocumentAttribute(Name = "GetUnitTemplateID", Prototype = "GetUnitTemplateID(var $unit)",
        Description = "获得指定目标的模板ID，即Role.txt表格里面的ID", Return = "Unit模板ID", Parameters = "unit：需要获得的目标", Example = "GetUnitTemplateID($caster)")]
    public class GetUnitTemplateID : IFunction
    {
        IExpression[] parameters;    // 参数表达式
        uint tid;
        #region IFunction 成员
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
                return false;

            this.parameters = parameters;

            return true;
        }
        #endregion

        #region IExpression 成员
        public object Value
        {
            get { return tid; }
        }

        #endregion

        #region IStatement 成员

        public void Execute(Runtime rt)
        {
            // Cleared before the lookup so an argument that resolves to no unit gives 0 instead of
            // the ID from the previous call.
            tid = 0;
            
            GameCore.CUnit unit;
            rt.GetParam<GameCore.CUnit>(parameters[0], out unit);
            // Only with a non-null unit is its UnitTemplate dereferenced.
            if (unit != null)
                tid = unit.UnitTemplate.ID;
        }

        #endregion
    }
}
