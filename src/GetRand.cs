/*
 * A parameterless action that copies the AI manager's GetRand value into m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetRand : CUserAction
{

    public GetRand()
    {
    }

    public override CActionBase CreateCopy()
    {

        return new GetRand();
    }
    public override string GetActionName()
    {

        return "GetRand";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetRand();
        // Always reports success; the value travels only through m_dReturn.
        return true;
    }
}
