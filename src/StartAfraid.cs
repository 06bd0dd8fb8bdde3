/*
 * AI script action with no parameters that calls StartAfraid on the owning unit's UnitAiMgr,
 * ignores any result and writes nothing to m_dReturn.
 */
using OBBENOR;

public class StartAfraid : CUserAction
{
    public StartAfraid()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new StartAfraid();
    }

    public override string GetActionName()
    {
        return "StartAfraid";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        unit.UnitAiMgr.StartAfraid();

        return true;
    }
}
