/*
 * AI script condition that reads a hunt range parameter and is true when UnitAiMgr reports a
 * player within that range of the owning unit.
 */
using OBBENOR;

public class HasPlayerInArea : CConditionBase
{
    // 输入参数
    private float m_fHuntRange; // 索敌范围

    public HasPlayerInArea()
    {
        m_fHuntRange = 0.0f;
    }

    public override CConditionBase CreateCopy()
    {
        return new HasPlayerInArea();
    }

    public override string GetConditionName()
    {
        return "HasPlayerInArea";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        if (!DEFINE_NUMBER_PARAM(out m_fHuntRange))
        {
            return false;
        }
        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        // The UnitAiMgr query result is returned unchanged as the condition outcome.
        return unit.UnitAiMgr.HasPlayerInArea(m_fHuntRange);
    }
}
