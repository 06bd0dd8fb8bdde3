/*
 * A condition that reads a skill ID and a target unit ID, then passes when the unit's AI manager
 * judges the skill castable at that target's distance.
 */
using OBBENOR;
using GameCore;

public class CheckCastSkillDistance : CConditionBase
{

    private int m_nSkillID;
    private uint m_dwTargerUnitID;

    public CheckCastSkillDistance()
    {
        m_nSkillID = 0;
        m_dwTargerUnitID = 0;
    }

    public override CConditionBase CreateCopy()
    {

        return new CheckCastSkillDistance();
    }
    public override string GetConditionName()
    {

        return "CheckCastSkillDistance";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        if (!DEFINE_NUMBER_PARAM(out m_nSkillID))
        {
            return false;
        }

        // Reached only after the skill ID was read; a failure at either step fails definition.
        if (!DEFINE_NUMBER_PARAM(out m_dwTargerUnitID))
        {
            return false;
        }

        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        // The skill ID goes through as a signed int, unlike the uint cast used when actually
        // casting.
        return cUnit.UnitAiMgr.CheckCastSkillDistance(m_nSkillID, m_dwTargerUnitID);
    }
}
