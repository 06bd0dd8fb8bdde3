/*
 * AI script action with no parameters that stores the value returned by SelectAttackTarget
 * directly in m_dReturn, unlike the actions that map a boolean to 1 or 0.
 */
using OBBENOR;

public class SelectAttackTarget : CUserAction
{
    public SelectAttackTarget()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new SelectAttackTarget();
    }

    public override string GetActionName()
    {
        return "SelectAttackTarget";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        m_dReturn = unit.UnitAiMgr.SelectAttackTarget();

        return true;
    }
}
