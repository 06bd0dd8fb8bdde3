/*
 * AI script action that reads destination X and Z parameters and tells the owning unit's UnitAiMgr
 * to move there.
 */
using OBBENOR;

public class MoveTo : CUserAction
{
    // 输入参数 目标点坐标
    private float m_fMoveDestX;
    private float m_fMoveDestZ;

    public MoveTo()
    {
        m_fMoveDestX = 0.0f;
        m_fMoveDestZ = 0.0f;
    }

    public override CActionBase CreateCopy()
    {
        return new MoveTo();
    }

    public override string GetActionName()
    {
        return "MoveTo";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // X is requested before Z; a failure on X returns false before Z is read.
        if (!DEFINE_NUMBER_PARAM(out m_fMoveDestX))
        {
            return false;
        }

        if (!DEFINE_NUMBER_PARAM(out m_fMoveDestZ))
        {
            return false;
        }

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        // Unlike StartMove, no target unit id is passed and nothing is written to m_dReturn.
        unit.UnitAiMgr.MoveTo(m_fMoveDestX, m_fMoveDestZ);

        return true;
    }
}
