/*
 * A parameterless action that copies the AI manager's current group index into m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetCurGroupIndex : CUserAction
{

    public GetCurGroupIndex()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new GetCurGroupIndex();
    }
    public override string GetActionName()
    {
        return "GetCurGroupIndex";
    }
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetCurGroupIndex();
        // Always reports success; the index travels only through m_dReturn, where callers read it.
        return true;
    }
}
