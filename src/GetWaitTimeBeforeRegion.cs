/*
 * Script action with no parameters whose result value is always 0, whatever unit it runs on.
 */
using GameCore;
using OBBENOR;

public class GetWaitTimeBeforeRegion : CUserAction
{
    public GetWaitTimeBeforeRegion()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new GetWaitTimeBeforeRegion();
    }

    public override string GetActionName()
    {
        return "GetWaitTimeBeforeRegion";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // No cast is made, so the unit type does not matter.
        m_dReturn = 0;
        return true;
    }
}
