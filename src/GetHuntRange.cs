/*
 * A parameterless action that copies the AI manager's GetHuntRange value into m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetHuntRange : CUserAction
{

    public GetHuntRange()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new GetHuntRange();
    }
    public override string GetActionName()
    {

        return "GetHuntRange";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetHuntRange();
        // Always reports success; the range travels only through m_dReturn, where callers read it.
        return true;
    }
}
