/*
 * AI script action with no parameters that stores a random destination X from the owning unit's
 * UnitAiMgr in m_dReturn, where later steps can read it; RandMoveDestZ supplies Z.
 */
using OBBENOR;

public class RandMoveDestX : CUserAction
{
    public RandMoveDestX()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new RandMoveDestX();
    }

    public override string GetActionName()
    {
        return "RandMoveDestX";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {        
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        m_dReturn = unit.UnitAiMgr.RandMoveDestX();

        return true;
    }
}
