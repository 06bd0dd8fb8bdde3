/*
 * A parameterless action that copies the AI manager's next region index into m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetNextRegionIndex : CUserAction
{

    public GetNextRegionIndex()
    {
    }

    public override CActionBase CreateCopy()
    {

        return new GetNextRegionIndex();
    }
    public override string GetActionName()
    {

        return "GetNextRegionIndex";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetNextRegionIndex();
        // Always reports success; the index travels only through m_dReturn, where callers read it,
        // for example to choose where to move.
        return true;
    }
}
