/*
 * A condition that reads one target unit ID and passes when CheckDistance on the unit's AI manager
 * accepts that target.
 */
using OBBENOR;
using GameCore;

public class CheckDistance : CConditionBase
{

    private uint m_dwTargerUnitID;

    public CheckDistance()
    {
        m_dwTargerUnitID = 0;
    }

    public override CConditionBase CreateCopy()
    {

        // The copy starts with a zero target ID, not this instance's value.
        return new CheckDistance();
    }
    public override string GetConditionName()
    {

        return "CheckDistance";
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

        return cUnit.UnitAiMgr.CheckDistance(m_dwTargerUnitID);
    }
}
