/*
 * Script action with no parameters that asks the room scene controller to close all doors.
 */
using GameCore;
using OBBENOR;

public class CloseAllDoor : CUserAction
{
    public CloseAllDoor()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new CloseAllDoor();
    }

    public override string GetActionName()
    {
        return "CloseAllDoor";
    }

    //------------------------------------------
    // Function:	ÉčÖĂ˛ÎĘý
    //------------------------------------------
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    /// <summary>
    /// The unit must be a CRoomSceneController, or the as cast gives null.
    /// </summary>
    protected override bool _Execute(IAiUnit pAiUnit)
    {
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;
        pRoomSceneController.CloseAllDoor();
        return true;
    }
}
