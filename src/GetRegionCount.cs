/*
 * Script action with no parameters that returns the room scene controller's RegionCount as its
 * result value.
 */
using GameCore;
using OBBENOR;

public class GetRegionCount : CUserAction
{
    public GetRegionCount()
    {
    }

    public override CActionBase CreateCopy()
    {
        return new GetRegionCount();
    }

    public override string GetActionName()
    {
        return "GetRegionCount";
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
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;
        // The count is written to the inherited m_dReturn; the boolean return only reports
        // success.
        m_dReturn = pRoomSceneController.RegionCount;
        return true;
    }
}
