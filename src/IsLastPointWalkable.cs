/*
 * AI script condition that reads a skill id and a target unit id, then asks the owning unit's
 * UnitAiMgr whether the last point for that skill and target is walkable.
 */
using OBBENOR;
using UnityEngine;

public class IsLastPointWalkable : CConditionBase
{
    // 输入参数
    private int m_nSkillID;
    private uint m_dwTargerUnitID;

    public IsLastPointWalkable()
    {
        m_nSkillID = 0;
        m_dwTargerUnitID = 0;
    }

    public override CConditionBase CreateCopy()
    {
        return new IsLastPointWalkable();
    }

    public override string GetConditionName()
    {
        return "IsLastPointWalkable";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // The skill id is read before the target unit id; swapping them in a script would pass a
        // unit id as the skill.
        if (!DEFINE_NUMBER_PARAM(out m_nSkillID))
        {
            return false;
        }

        if (!DEFINE_NUMBER_PARAM(out m_dwTargerUnitID))
        {
            return false;
        }

        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        return unit.UnitAiMgr.IsLastPointWalkable(m_nSkillID,m_dwTargerUnitID);
    }
}
