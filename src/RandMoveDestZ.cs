/*
 * AI script action with no parameters that stores the value of RandMoveDestZ on the owning unit's
 * UnitAiMgr in m_dReturn; RandMoveDestX supplies X.
 */
using OBBENOR;

public class RandMoveDestZ : CUserAction
{
    public RandMoveDestZ()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new RandMoveDestZ();
    }

    public override string GetActionName()
    {
        return "RandMoveDestZ";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        m_dReturn = unit.UnitAiMgr.RandMoveDestZ();

        return true;
    }
}
