/*
 * AI script action that takes a target unit id and stores that unit's X coordinate, looked up
 * through the owning unit's UnitAiMgr, in m_dReturn; GetUnitPosZ gives Z.
 */
using OBBENOR;

public class GetUnitPosX : CUserAction
{
    // 参数中指定的UnitID
    private uint m_dwTargerUnitID;

    public GetUnitPosX()
    {
        m_dwTargerUnitID = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new GetUnitPosX();
    }

    public override string GetActionName()
    {
        return "GetUnitPosX";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        if (!DEFINE_NUMBER_PARAM(out m_dwTargerUnitID))
        {
            return false;
        }

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // The cast throws InvalidCastException for any IAiUnit that is not a GameCore.CUnit.
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        m_dReturn = unit.UnitAiMgr.GetUnitPosX(m_dwTargerUnitID);

        return true;
    }
}
