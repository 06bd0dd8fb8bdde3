/*
 * Script action with no parameters that ends an offline arena through the arena scene controller.
 */
using GameCore;
using OBBENOR;

public class EndOfflineArena : CUserAction
{
    public EndOfflineArena()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new EndOfflineArena();
    }

    public override string GetActionName()
    {
        return "EndOfflineArena";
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
        // Unlike most actions here, this one needs a CArenaSceneController unit; the variable name
        // still reads as a room controller.
        CArenaSceneController pRoomSceneController = pAiUnit as CArenaSceneController;
        pRoomSceneController.OnEndOfflineArena();
        return true;
    }
}
