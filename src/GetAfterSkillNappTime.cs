/*
 * A parameterless action that copies the AI manager's post-skill nap time, from
 * GetNappTimeAfterSkill, into m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetAfterSkillNappTime : CUserAction
{

    public GetAfterSkillNappTime()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new GetAfterSkillNappTime();
    }
    public override string GetActionName()
    {

        return "GetAfterSkillNappTime";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetNappTimeAfterSkill();
        // Always reports success; the value travels only through m_dReturn.
        return true;
    }
}
