/*
 * Script action with no parameters that returns the map's fight start time, multiplied by 1000, as
 * its result value.
 */
using GameCore;
using OBBENOR;

public class GetWaitTimeBeforeGroup : CUserAction
{
    public GetWaitTimeBeforeGroup()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new GetWaitTimeBeforeGroup();
    }

    public override string GetActionName()
    {
        return "GetWaitTimeBeforeGroup";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;

        CScene pScene = pRoomSceneController.Scene;
        // With no scene the result is 0 and the method still succeeds.
        if (pScene == null)
        {
            m_dReturn = 0;
            return true;
        }

        // Example: m_wFightStartTime of 5 gives m_dReturn = 5000.
        m_dReturn = 1000 * pScene.MapCfg.m_wFightStartTime;
        return true;
    }
}
