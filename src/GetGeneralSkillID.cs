/*
 * A parameterless action that copies the AI manager's GetGeneralSkillID value into m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetGeneralSkillID : CUserAction
{

    public GetGeneralSkillID()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new GetGeneralSkillID();
    }
    public override string GetActionName()
    {

        return "GetGeneralSkillID";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetGeneralSkillID();
        // Always reports success; the skill ID travels only through m_dReturn, where callers read
        // it.
        return true;
    }
}
