/*
 * AI script action that reads a target unit id parameter and stores the owning unit's distance to
 * that unit, as computed by its UnitAiMgr, in m_dReturn.
 */
using OBBENOR;

public class GetUnitDistance : CUserAction
{
    // 参数中指定的UnitID
    private uint m_dwTargerUnitID;

    public GetUnitDistance()
    {
        m_dwTargerUnitID = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new GetUnitDistance();
    }

    public override string GetActionName()
    {
        return "GetUnitDistance";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // Returning false on a failed read signals that the action's parameters could not be
        // defined.
        if (!DEFINE_NUMBER_PARAM(out m_dwTargerUnitID))
        {
            return false;
        }

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        m_dReturn = unit.UnitAiMgr.GetUnitDistance(m_dwTargerUnitID);

        return true;
    }
}
