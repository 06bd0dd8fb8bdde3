/*
 * A parameterless action that copies the AI manager's GetMoveNappTime value into m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetMoveNappTime : CUserAction
{

    public GetMoveNappTime()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new GetMoveNappTime();
    }
    public override string GetActionName()
    {

        return "GetMoveNappTime";
    }


    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetMoveNappTime();
        // Always reports success; the time travels only through m_dReturn, where callers read it.
        return true;
    }
}
