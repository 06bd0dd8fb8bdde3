/*
 * AI script action with no parameters that calls StopMove on the owning unit's UnitAiMgr, separate
 * from StopMe, and reports success without writing m_dReturn.
 */
using OBBENOR;

public class StopMove : CUserAction
{
    public StopMove()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new StopMove();
    }

    public override string GetActionName()
    {
        return "StopMove";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        unit.UnitAiMgr.StopMove();

        return true;
    }
}
