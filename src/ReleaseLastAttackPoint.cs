/*
 * AI script action with no parameters that calls ReleaseLastAttackPoint on the owning unit's
 * UnitAiMgr and records its boolean result in m_dReturn, as 1 for true and 0 for false.
 */
using OBBENOR;

public class ReleaseLastAttackPoint : CUserAction
{
    public ReleaseLastAttackPoint()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new ReleaseLastAttackPoint();
    }

    public override string GetActionName()
    {
        return "ReleaseLastAttackPoint";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        m_dReturn = unit.UnitAiMgr.ReleaseLastAttackPoint()?1:0;

        return true;
    }
}
