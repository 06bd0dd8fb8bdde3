/*
 * AI script action with no parameters that calls StopMe on the owning unit's UnitAiMgr and reports
 * success without writing m_dReturn.
 */
using OBBENOR;

public class StopMe : CUserAction
{
    public StopMe()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new StopMe();
    }

    public override string GetActionName()
    {
        return "StopMe";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        unit.UnitAiMgr.StopMe();

        return true;
    }
}
