/*
 * AI script action that reads a wander range and has the owning unit's UnitAiMgr wander around the
 * unit's birth position within that range.
 */
using OBBENOR;

public class WanderMove : CUserAction
{
    // 输入参数 目标点坐标
    private float m_fWanderRange;

    public WanderMove()
    {
        m_fWanderRange = 0.0f;
    }

    public override CActionBase CreateCopy()
    {
        return new WanderMove();
    }

    public override string GetActionName()
    {
        return "WanderMove";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        if (!DEFINE_NUMBER_PARAM(out m_fWanderRange))
        {
            return false;
        }

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        // The centre is BirthPos, not the current position, so a unit that has moved away still
        // wanders around its birth point.
        unit.UnitAiMgr.WanderMove(unit.BirthPos.m_fX, unit.BirthPos.m_fZ, m_fWanderRange);

        return true;
    }
}
