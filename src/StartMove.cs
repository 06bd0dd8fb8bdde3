/*
 * AI script action that reads destination X, destination Z and a target unit id, starts a move
 * through the owning unit's UnitAiMgr, and stores 1.0 or 0.0 in m_dReturn.
 */
using OBBENOR;

public class StartMove : CUserAction
{
    // 输入参数 目标点坐标
    private float m_fMoveDestX;
    private float m_fMoveDestZ;
    private uint m_dwTargerUnitID;

    public StartMove()
    {
        m_fMoveDestX = 0.0f;
        m_fMoveDestZ = 0.0f;
        m_dwTargerUnitID = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new StartMove();
    }

    public override string GetActionName()
    {
        return "StartMove";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // Parameters are requested in the order X, Z, target unit id; the first failed read
        // returns false, and on a fresh copy the later fields keep their constructor defaults.
        if (!DEFINE_NUMBER_PARAM(out m_fMoveDestX))
        {
            return false;
        }

        if (!DEFINE_NUMBER_PARAM(out m_fMoveDestZ))
        {
            return false;
        }

        if (!DEFINE_NUMBER_PARAM(out m_dwTargerUnitID))
        {
            return false;
        }

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        m_dReturn = unit.UnitAiMgr.StartMove(m_fMoveDestX, m_fMoveDestZ, m_dwTargerUnitID) ? 1.0f : 0.0f;

        return true;
    }
}
