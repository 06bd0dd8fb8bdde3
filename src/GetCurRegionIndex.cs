/*
 * A parameterless action that copies the AI manager's current region index into m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetCurRegionIndex : CUserAction
{

    public GetCurRegionIndex()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new GetCurRegionIndex();
    }
    public override string GetActionName()
    {

        return "GetCurRegionIndex";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetCurRegionIndex();
        // Always reports success; the index travels only through m_dReturn, where callers read it.
        return true;
    }
}
