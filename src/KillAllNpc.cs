/*
 * Script action with no parameters that asks the room controller's scene to kill all NPCs, then
 * reports success.
 */
using GameCore;
using OBBENOR;
using core.skill;

public class KillAllNpc : CUserAction
{
    public KillAllNpc()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new KillAllNpc();
    }

    public override string GetActionName()
    {
        return "KillAllNpc";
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
        // Requires a CRoomSceneController with its Scene set, because the call goes through Scene.
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;
        pRoomSceneController.Scene.KillAllNpc();

        return true;
    }
}
