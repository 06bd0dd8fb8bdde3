/*
 * A condition that reads one target unit ID and passes when the unit's AI manager accepts that
 * target's faction.
 */
using OBBENOR;
using GameCore;

public class CheckTargetFaction : CConditionBase
{

    private uint m_dwTargerUnitID;

    public CheckTargetFaction()
    {
        m_dwTargerUnitID = 0;
    }

    public override CConditionBase CreateCopy()
    {

        // The copy starts with a zero target ID, not this instance's value.
        return new CheckTargetFaction();
    }
    public override string GetConditionName()
    {

        return "CheckTargetFaction";
    }


    protected override bool _DefineParam(CStringTable roStringTable)
    {

        if (!DEFINE_NUMBER_PARAM(out m_dwTargerUnitID))
        {
            return false;
        }

        // Reached only after the target ID has been read.
        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        return cUnit.UnitAiMgr.CheckTargetFaction(m_dwTargerUnitID);
    }
}
