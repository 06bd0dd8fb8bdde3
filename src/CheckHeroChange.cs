/*
 * Script action with no parameters that runs three hero checks on the room scene controller, one
 * after another, and then reports success.
 */
using GameCore;
using OBBENOR;
using core.skill;

public class CheckHeroChange : CUserAction
{
    public CheckHeroChange()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new CheckHeroChange();
    }

    public override string GetActionName()
    {
        return "CheckHeroChange";
    }

    //------------------------------------------
    // Function:	ÉčÖĂ˛ÎĘý
    //------------------------------------------
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // The checks run in a fixed order: hero change, then low HP, then change by type.
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;
        pRoomSceneController.CheckHeroChange();
        pRoomSceneController.CheckLowHp();
        // The by-type check is passed null and not an explicit type.
        pRoomSceneController.CheckHeroChangeByType(null);

        return true;
    }
}
