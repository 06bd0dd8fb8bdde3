/*
 * An AI action that reads a skill ID and a target unit ID as numeric parameters, then asks the
 * unit's AI manager to cast that skill at that target, storing success as 1 or 0.
 */
using OBBENOR;
using GameCore;

public class AICastSkill : CUserAction
{

    private int m_nSkillID;
    private uint m_dwTargerUnitID;


    public AICastSkill()
    {
        m_nSkillID = 0;
        m_dwTargerUnitID = 0;
    }


    public override CActionBase CreateCopy()
    {

        return new AICastSkill();
    }
    public override string GetActionName()
    {

        return "AICastSkill";
    }


    protected override bool _DefineParam(CStringTable roStringTable)
    {

        if (!DEFINE_NUMBER_PARAM(out m_nSkillID))
        {
            return false;
        }
        // The target ID is read only if the skill ID was read first; either failure makes
        // definition fail.
        if (!DEFINE_NUMBER_PARAM(out m_dwTargerUnitID))
        {
            return false;
        }
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        // The signed ID is reinterpreted as uint, so -1 becomes 4294967295; execution reports true
        // even when the cast fails.
        m_dReturn = cUnit.UnitAiMgr.CastSkill(unchecked((uint)m_nSkillID), m_dwTargerUnitID) ? 1 : 0;
        return true;
    }
}
