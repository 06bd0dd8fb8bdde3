/*
 * Script condition with no parameters that asks the core's account whether all heroes are dead,
 * but reports false once a room scene has been won.
 */
using GameCore;
using OBBENOR;

public class IsAllHeroDead : CConditionBase
{
    public IsAllHeroDead()
    {
    }

    public override CConditionBase CreateCopy()
    {
        return new IsAllHeroDead();
    }

    public override string GetConditionName()
    {
        return "IsAllHeroDead";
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
        CRoomSceneController roomSceneController = pAiUnit as CRoomSceneController;
        // The Win check comes first, so a won room never counts as lost. For a non-room unit this
        // cast is null and the check is skipped.
        if ((roomSceneController != null) && roomSceneController.Win)
        {
            return false;
        }

        // Any CSceneController is accepted here, including types other than room controllers.
        CSceneController sceneController = pAiUnit as CSceneController;
        return sceneController.Scene.Core.Account.IsAllHeroDead();
    }
}
