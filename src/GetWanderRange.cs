/*
 * AI script action with no parameters that stores the owning unit's wander range from its
 * UnitAiMgr in m_dReturn, where later script steps can use it.
 */
using OBBENOR;

public class GetWanderRange : CUserAction
{   
    public GetWanderRange()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new GetWanderRange();
    }

    public override string GetActionName()
    {
        return "GetWanderRange";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // No parameters are read, so defining always succeeds.
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        m_dReturn = unit.UnitAiMgr.GetWanderRange();

        return true;
    }
}
