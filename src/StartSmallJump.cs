/*
 * AI script action that reads a target unit id and starts a small jump for that target through the
 * owning unit's UnitAiMgr, storing 1 or 0 in m_dReturn.
 */
using OBBENOR;

public class StartSmallJump : CUserAction
{
    // 跳跃式移动

    // 输入参数 目标对象Unit
    private uint m_dwTargerUnitID;

    public StartSmallJump()
    {
        // This default holds until _DefineParam reads the scripted target id.
        m_dwTargerUnitID = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new StartSmallJump();
    }

    public override string GetActionName()
    {
        return "StartSmallJump";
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

        // 发起移动
        m_dReturn = unit.UnitAiMgr.StartSmallJump(m_dwTargerUnitID)?1:0;
        return true;
    }
}
