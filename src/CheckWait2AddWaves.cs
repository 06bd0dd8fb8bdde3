/*
 * Script action with no parameters that delegates to the room scene controller's
 * CheckWait2AddWaves each time it runs.
 */
using GameCore;
using OBBENOR;
using core.skill;

public class CheckWait2AddWaves : CUserAction
{
    public CheckWait2AddWaves()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new CheckWait2AddWaves();
    }

    public override string GetActionName()
    {
        return "CheckWait2AddWaves";
    }

    //------------------------------------------
    // Function:	ÉčÖĂ˛ÎĘý
    //------------------------------------------
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    /// <summary>
    /// The action always returns true; any result of the wave check stays inside the controller.
    /// </summary>
    protected override bool _Execute(IAiUnit pAiUnit)
    {
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;
        pRoomSceneController.CheckWait2AddWaves();

        return true;
    }
}
