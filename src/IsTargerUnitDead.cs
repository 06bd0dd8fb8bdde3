/*
 * AI script action, not a condition, that reads a target unit id and stores UnitAiMgr's dead-check
 * result for that unit in m_dReturn, so scripts test the stored value.
 */
using OBBENOR;

public class IsTargerUnitDead : CUserAction
{
    /// <summary>
    /// Filled by _DefineParam; it stays 0 only on an instance whose parameters were never defined.
    /// </summary>
    private uint m_dwTargerUnitID;

    public IsTargerUnitDead()
    {
        m_dwTargerUnitID = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new IsTargerUnitDead();
    }

    public override string GetActionName()
    {
        return "IsTargerUnitDead";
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

        m_dReturn = unit.UnitAiMgr.IsTargerUnitDead(m_dwTargerUnitID);

        return true;
    }
}
