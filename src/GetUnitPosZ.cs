/*
 * AI script action that takes a target unit id and stores that unit's Z coordinate, looked up
 * through the owning unit's UnitAiMgr, in m_dReturn; it pairs with GetUnitPosX.
 */
using OBBENOR;

public class GetUnitPosZ : CUserAction
{
    // 参数中指定的UnitID
    private uint m_dwTargerUnitID;

    /// <summary>
    /// Zero is only the default; _DefineParam overwrites it with the scripted id.
    /// </summary>
    public GetUnitPosZ()
    {
        m_dwTargerUnitID = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new GetUnitPosZ();
    }

    public override string GetActionName()
    {
        return "GetUnitPosZ";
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
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        m_dReturn = unit.UnitAiMgr.GetUnitPosZ(m_dwTargerUnitID);

        return true;
    }
}
