/*
 * Script action with no parameters that returns the scene's WaitBeforeEndTime as its result value,
 * or 0 when the controller has no scene.
 */
using GameCore;
using OBBENOR;

public class GetWaitTimeBeforeEnd : CUserAction
{
    public GetWaitTimeBeforeEnd()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new GetWaitTimeBeforeEnd();
    }

    public override string GetActionName()
    {
        return "GetWaitTimeBeforeEnd";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;

        CScene pScene = pRoomSceneController.Scene;
        // A missing scene gives a result of 0, not a failure; the method returns true in both
        // branches.
        if (pScene == null)
        {
            m_dReturn = 0;
        }
        else
        {
            m_dReturn = pScene.WaitBeforeEndTime;
        }

        return true;
    }
}
