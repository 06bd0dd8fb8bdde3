/*
 * AI script condition that reads a region index and a group index, then passes when UnitAiMgr
 * reports that group in that region as clear.
 */
using OBBENOR;

public class IsGroupClear : CConditionBase
{
    // 输入参数
    private int m_nRegionIndex;
    private int m_nGroupIndex;

    public IsGroupClear()
    {
        m_nRegionIndex = 0;
        m_nGroupIndex = 0;
    }

    public override CConditionBase CreateCopy()
    {
        return new IsGroupClear();
    }

    public override string GetConditionName()
    {
        return "IsGroupClear";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // The region index is requested first and the group index second, so scripts must list
        // them in that order; a failure on either returns false.
        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

        if (!DEFINE_NUMBER_PARAM(out m_nGroupIndex))
        {
            return false;
        }

        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        return unit.UnitAiMgr.IsGroupClear(m_nRegionIndex,m_nGroupIndex);
    }
}
