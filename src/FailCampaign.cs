/*
 * Script action with no parameters that reports a failed campaign through the room scene
 * controller's OnFailCampaign.
 */
using GameCore;
using OBBENOR;

public class FailCampaign : CUserAction
{
    public FailCampaign()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new FailCampaign();
    }

    public override string GetActionName()
    {
        return "FailCampaign";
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
        // The unit must be a CRoomSceneController for the call below to reach a controller.
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;

        pRoomSceneController.OnFailCampaign();
        return true;
    }
}
