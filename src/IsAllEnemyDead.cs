/*
 * Script condition with no parameters that passes the arena scene controller's IsAllEnemyDead
 * result through unchanged.
 */
using GameCore;
using OBBENOR;

public class IsAllEnemyDead : CConditionBase
{
    public IsAllEnemyDead()
    {
    }

    public override CConditionBase CreateCopy()
    {
        return new IsAllEnemyDead();
    }

    public override string GetConditionName()
    {
        return "IsAllEnemyDead";
    }

    //------------------------------------------
    // Function:	ÉčÖĂ˛ÎĘý
    //------------------------------------------
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {
        // The unit must be a CArenaSceneController, not a room controller; the as cast gives null
        // otherwise.
        CArenaSceneController pRoomSceneController = pAiUnit as CArenaSceneController;

        return pRoomSceneController.IsAllEnemyDead();
    }
}
