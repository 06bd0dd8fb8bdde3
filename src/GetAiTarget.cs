/*
 * A parameterless action that copies the AI manager's current target, as returned by GetAiTarget,
 * into m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetAiTarget : CUserAction
{

    public GetAiTarget()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new GetAiTarget();
    }
    public override string GetActionName()
    {

        return "GetAiTarget";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetAiTarget();
        // Always reports success; the value travels only through m_dReturn.
        return true;
    }
}
