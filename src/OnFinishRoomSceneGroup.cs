/*
 * Script action that reads one total finished-group count and passes it to the room scene
 * controller's OnFinishRoomSceneGroup when run.
 */
using GameCore;
using OBBENOR;

public class OnFinishRoomSceneGroup : CUserAction
{
    private int m_nTotalFinishGroupCount;

    public OnFinishRoomSceneGroup()
    {
        m_nTotalFinishGroupCount = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new OnFinishRoomSceneGroup();
    }

    public override string GetActionName()
    {
        return "OnFinishRoomSceneGroup";
    }

    //------------------------------------------
    // Function:	ÉčÖĂ˛ÎĘý
    //------------------------------------------
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // The count is the only parameter; if it cannot be defined, setup fails and the field
        // stays 0.
        if (!DEFINE_NUMBER_PARAM(out m_nTotalFinishGroupCount))
        {
            return false;
        }

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // The as cast gives null for any unit that is not a CRoomSceneController.
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;
        // The count is passed as given, with no range check.
        pRoomSceneController.OnFinishRoomSceneGroup(m_nTotalFinishGroupCount);
        return true;
    }
}
