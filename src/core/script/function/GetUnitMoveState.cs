/*
 * Script function that reports a unit's movement state: Init keeps the single argument expression,
 * Execute resolves it to a CUnit and asks it for GetMoveState, and Value returns the stored
 * EMoveState.
 */
using GameCore;
using core.unit;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    [DocumentAttribute(Name = "GetUnitMoveState", Prototype = "GetUnitMoveState(var $unit)",
        Description = "获得目标的移动状态", Return = "EMoveState枚举",
        Parameters = "unit: 要获取的目标", Example = "GetUnitMoveState($target)")]
    public class GetUnitMoveState : IFunction
    {
        IExpression[] parameters;
        EMoveState state;

        public GetUnitMoveState()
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
            get { return state; }
        }

        #region IStatement 成员

        public void Execute(Runtime rt)
        {
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);
            // A missing unit resets state to the enum default, so Value never carries the state
            // from an earlier call.
            if (unit != null)
                state = unit.GetMoveState();
            else
                state = default(EMoveState);
        }

        #endregion
    }
}
