/*
 * AI script action that reads a skill id and a target unit id, asks the owning unit's UnitAiMgr to
 * pick a move destination for that skill and target, and stores 1 or 0 in m_dReturn.
 */
using OBBENOR;

public class SelectMoveDestPosBySkill : CUserAction
{
    // 输入参数
    private int m_nSkillID;
    private uint m_dwTargerUnitID;

    public SelectMoveDestPosBySkill()
    {
        m_nSkillID = 0;
        m_dwTargerUnitID = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new SelectMoveDestPosBySkill();
    }

    public override string GetActionName()
    {
        return "SelectMoveDestPosBySkill";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // Parameters are requested skill id first, target unit id second.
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

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        m_dReturn = unit.UnitAiMgr.SelectMoveDestBySkill(m_nSkillID, m_dwTargerUnitID)?1:0;

        return true;
    }
}
