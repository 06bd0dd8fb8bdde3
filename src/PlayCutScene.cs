/*
 * An action that reads one region index and asks the room scene controller, not a unit, to play
 * that region's cut scene.
 */
using OBBENOR;
using GameCore;

public class PlayCutScene : CUserAction
{

    private int m_nRegionIndex;

    public PlayCutScene()
    {

        m_nRegionIndex = 0;
    }


    public override CActionBase CreateCopy()
    {

        return new PlayCutScene();
    }
    public override string GetActionName()
    {

        return "PlayCutScene";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {

        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {

        // This action expects its AI unit to be a CRoomSceneController rather than a CUnit.
        CRoomSceneController cRoomSceneController = pAiUnit as CRoomSceneController;

        cRoomSceneController.PlayCutScene(m_nRegionIndex);

        // Always reports success, and m_dReturn is not assigned here.
        return true;
    }
}
