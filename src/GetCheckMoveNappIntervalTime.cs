/*
 * A parameterless action that copies the AI manager's GetCheckMoveNappIntervalTime value into
 * m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetCheckMoveNappIntervalTime : CUserAction
{

    public GetCheckMoveNappIntervalTime()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new GetCheckMoveNappIntervalTime();
    }
    public override string GetActionName()
    {

        return "GetCheckMoveNappIntervalTime";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetCheckMoveNappIntervalTime();
        // Always reports success; the interval travels only through m_dReturn, where callers read
        // it.
        return true;
    }
}
