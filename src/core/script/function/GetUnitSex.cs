/*
 * Script function that reads a unit's sex from its template: Init keeps exactly one argument
 * expression, Execute resolves it to a CUnit and reads UnitTemplate.Sex, and Value returns the
 * ESex value.
 */
using GameCore;
using core.unit;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    [DocumentAttribute(Name = "GetUnitSex", Prototype = "GetUnitSex(var $unit)",
        Description = "获得Unit对象的性别", Return = "ESex枚举",
        Parameters = "unit: CUnit对象", Example = "GetUnitSex($target)")]
    public class GetUnitSex : IFunction
    {
        IExpression[] parameters;
        /// <summary>
        /// Result of the latest Execute; it is overwritten on every call, so no value from an
        /// earlier unit survives.
        /// </summary>
        ESex sex;

        public GetUnitSex()
        {
        }

        #region IFunction 成员

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
                return false;

            this.parameters = parameters;

            return true;
        }

        #endregion

        public object Value
        {
            get { return sex; }
        }

        #region IStatement 成员

        /// <summary>
        /// A missing unit gives the default sex; a found unit must have its template.
        /// </summary>
        public void Execute(Runtime rt)
        {
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);

            sex = unit != null ? unit.UnitTemplate.Sex : default(ESex);
        }

        #endregion
    }
}
