/*
 * A parameterless action that copies the AI manager's GetMoveNappRate value into m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetMoveNappRate : CUserAction
{

    public GetMoveNappRate()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new GetMoveNappRate();
    }
    public override string GetActionName()
    {

        return "GetMoveNappRate";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetMoveNappRate();
        // Always reports success; the rate travels only through m_dReturn, where callers read it.
        return true;
    }
}
