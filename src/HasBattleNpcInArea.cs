/*
 * AI script condition that reads one radius parameter and passes when the owning unit's UnitAiMgr
 * reports a battle NPC within that radius.
 */
using OBBENOR;

public class HasBattleNpcInArea : CConditionBase
{
    // 输入参数
    private float m_fBattleAreaRange; // 战斗区域半径

    public HasBattleNpcInArea()
    {
        m_fBattleAreaRange = 0.0f;
    }

    /// <summary>
    /// Copies start with radius 0.0 and need their own _DefineParam call to get the scripted value.
    /// </summary>
    public override CConditionBase CreateCopy()
    {
        return new HasBattleNpcInArea();
    }

    public override string GetConditionName()
    {
        return "HasBattleNpcInArea";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        if (!DEFINE_NUMBER_PARAM(out m_fBattleAreaRange))
        {
            return false;
        }

        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        return unit.UnitAiMgr.HasBattleNpcInArea(m_fBattleAreaRange);
    }
}
