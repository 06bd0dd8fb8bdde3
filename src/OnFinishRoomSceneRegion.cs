/*
 * Script action that reads one region ID and reports that region as finished through the room
 * scene controller's OnFinishRoomSceneRegion.
 */
using GameCore;
using OBBENOR;

public class OnFinishRoomSceneRegion : CUserAction
{
    private int m_nRegionID;

    public OnFinishRoomSceneRegion()
    {
        m_nRegionID = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new OnFinishRoomSceneRegion();
    }

    public override string GetActionName()
    {
        return "OnFinishRoomSceneRegion";
    }

    //------------------------------------------
    // Function:	ÉčÖĂ˛ÎĘý
    //------------------------------------------
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // Setup fails when the ID cannot be defined; otherwise it keeps its constructor value of 0
        // until then.
        if (!DEFINE_NUMBER_PARAM(out m_nRegionID))
        {
            return false;
        }

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // The unit must be a CRoomSceneController for the call below.
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;
        // The ID is passed unchanged, and the action returns true whatever the controller does
        // with it.
        pRoomSceneController.OnFinishRoomSceneRegion(m_nRegionID);

        return true;
    }
}
