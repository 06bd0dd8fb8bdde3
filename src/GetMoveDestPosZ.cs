/*
 * A parameterless action that copies the Z coordinate of the AI manager's movement destination
 * into m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetMoveDestPosZ : CUserAction
{

    public GetMoveDestPosZ()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new GetMoveDestPosZ();
    }
    public override string GetActionName()
    {

        return "GetMoveDestPosZ";
    }


    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetMoveDestPosZ();
        // Always reports success; the coordinate travels only through m_dReturn, where callers
        // read it.
        return true;
    }
}
