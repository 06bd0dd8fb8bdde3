/*
 * A parameterless action that copies the X coordinate of the AI manager's movement destination
 * into m_dReturn.
 */
using OBBENOR;
using GameCore;

public class GetMoveDestPosX : CUserAction
{

    public GetMoveDestPosX()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new GetMoveDestPosX();
    }
    public override string GetActionName()
    {

        return "GetMoveDestPosX";
    }


    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        m_dReturn = cUnit.UnitAiMgr.GetMoveDestPosX();
        // Always reports success; the coordinate travels only through m_dReturn, where callers
        // read it.
        return true;
    }
}
