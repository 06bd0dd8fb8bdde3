/*
 * AI script action that reads one numeric skill id parameter and stores the owning unit's range
 * for that skill in m_dReturn.
 */
using OBBENOR;

public class GetSkillRange : CUserAction
{
    // 输入参数
    private int m_nSkillID;

    public GetSkillRange()
    {
        m_nSkillID = 0;
    }

    /// <summary>
    /// The copy is built by the constructor, so its skill id is 0 until its own _DefineParam runs.
    /// </summary>
    public override CActionBase CreateCopy()
    {
        return new GetSkillRange();
    }

    public override string GetActionName()
    {
        return "GetSkillRange";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        if (!DEFINE_NUMBER_PARAM(out m_nSkillID))
        {
            return false;
        }
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        GameCore.CUnit unit = (GameCore.CUnit)pAiUnit;

        m_dReturn = unit.UnitAiMgr.GetSkillRange(m_nSkillID);

        return true;
    }
}
