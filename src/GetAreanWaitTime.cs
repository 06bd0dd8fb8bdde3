/*
 * A parameterless action that copies the AI manager's GetAreanWaitTime value into m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetAreanWaitTime : CUserAction
{

    public GetAreanWaitTime()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new GetAreanWaitTime();
    }
    public override string GetActionName()
    {

        return "GetAreanWaitTime";
    }
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetAreanWaitTime();
        // Always reports success; the value travels only through m_dReturn.
        return true;
    }
}
