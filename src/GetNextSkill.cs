/*
 * A parameterless action that copies the AI manager's GetNextSkill value into m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetNextSkill : CUserAction
{

    public GetNextSkill()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new GetNextSkill();
    }
    public override string GetActionName()
    {

        return "GetNextSkill";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetNextSkill();
        // Always reports success; the value travels only through m_dReturn, where callers read it.
        return true;
    }
}
