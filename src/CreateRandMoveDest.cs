/*
 * A parameterless action that asks the unit's AI manager to create a random movement destination.
 */
using OBBENOR;
using GameCore;

public class CreateRandMoveDest : CUserAction
{

    public CreateRandMoveDest()
    {
    }


    public override CActionBase CreateCopy()
    {

        return new CreateRandMoveDest();
    }
    public override string GetActionName()
    {

        return "CreateRandMoveDest";
    }


    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        CUnit cUnit = pAiUnit as CUnit;

        // Any result of this call is discarded, and m_dReturn is not assigned by this action.
        cUnit.UnitAiMgr.CreateRandMoveDest();
        return true;
    }
}
