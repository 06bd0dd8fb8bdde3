/*
 * A parameterless action that copies the AI manager's GetGeneralSkillRange value into m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetGeneralSkillRange : CUserAction
{

    public GetGeneralSkillRange()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new GetGeneralSkillRange();
    }
    public override string GetActionName()
    {

        return "GetGeneralSkillRange";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetGeneralSkillRange();
        // Always reports success; the range travels only through m_dReturn, where callers read it.
        return true;
    }
}
