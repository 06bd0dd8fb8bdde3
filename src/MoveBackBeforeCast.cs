/*
 * AI script action that reads a target unit id, asks the owning unit's UnitAiMgr to move back
 * before casting against it, and records success in m_dReturn.
 */
using OBBENOR;

public class MoveBackBeforeCast : CUserAction
{
    // 输入参数
    private uint m_dwTargerUnitID;

    public MoveBackBeforeCast()
    {
        m_dwTargerUnitID = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new MoveBackBeforeCast();
    }

    public override string GetActionName()
    {
        return "MoveBackBeforeCast";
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

        // A true result from MoveBackBeforeCast stores 1 and a false result stores 0; _Execute
        // returns true either way.
        m_dReturn = unit.UnitAiMgr.MoveBackBeforeCast(m_dwTargerUnitID)?1:0;

        return true;
    }
}
