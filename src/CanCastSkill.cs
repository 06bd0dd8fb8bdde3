/*
 * A condition that reads one numeric skill ID and passes when the unit's AI manager says that
 * skill can be cast.
 */
using OBBENOR;
using GameCore;

public class CanCastSkill : CConditionBase
{

    /// <summary>
    /// Held as ushort, so the stored skill ID lies between 0 and 65535.
    /// </summary>
    private ushort m_wSkillID;

    public CanCastSkill()
    {
        m_wSkillID = 0;
    }

    public override CConditionBase CreateCopy()
    {

        // The copy starts with a zero skill ID rather than this instance's value.
        return new CanCastSkill();
    }
    public override string GetConditionName()
    {

        return "CanCastSkill";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {

        if (!DEFINE_NUMBER_PARAM(out m_wSkillID))
        {
            return false;
        }

        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        return cUnit.UnitAiMgr.CanCastSkill(m_wSkillID);
    }
}
