/*
 * A parameterless action that tells the room scene controller the campaign has been won.
 */
using OBBENOR;
using GameCore;

public class WinCampaign : CUserAction
{

    public WinCampaign()
    {
    }

    public override CActionBase CreateCopy()
    {

        return new WinCampaign();
    }
    public override string GetActionName()
    {

        return "WinCampaign";
    }
    protected override bool _DefineParam(CStringTable roStringTable)
    {

        return true;
    }
    protected override bool _Execute(IAiUnit pAiUnit)
    {

        // This action expects its AI unit to be a CRoomSceneController rather than a CUnit.
        CRoomSceneController cRoomSceneController = pAiUnit as CRoomSceneController;

        cRoomSceneController.OnWinCampaign();

        // Always reports success, and m_dReturn is not assigned here.
        return true;
    }
}
