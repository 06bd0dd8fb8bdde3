using OBBENOR;
using GameCore;

/// <summary>
/// Script action that passes back the chance that the AI pauses around a skill.
/// </summary>
public class GetSkillNappRate : CUserAction
{

    public GetSkillNappRate()
    {
    }

    public override CActionBase CreateCopy()
    {

        return new GetSkillNappRate();
    }
    public override string GetActionName()
    {

        return "GetSkillNappRate";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        // The rate is passed back unchanged, so scripts see it on whatever scale the AI manager
        // uses.
        m_dReturn = cUnit.UnitAiMgr.GetSkillNappRate();
        return true;
    }
}
