/*
 * AI script action that reads a target unit id and passes it to SetHasAttacked on the owning
 * unit's UnitAiMgr, writing nothing to m_dReturn.
 */
using OBBENOR;

public class SetHasAttacked : CUserAction
{
    // 输入参数
    private uint m_dwTargerUnitID;

    public SetHasAttacked()
    {
        m_dwTargerUnitID = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new SetHasAttacked();
    }

    public override string GetActionName()
    {
        return "SetHasAttacked";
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

        unit.UnitAiMgr.SetHasAttacked(m_dwTargerUnitID);

        // Success is reported without inspecting any outcome of the call.
        return true;
    }
}
