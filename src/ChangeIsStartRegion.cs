/*
 * Script action that reads one numeric tag and, when run, forwards it to the room scene
 * controller's SetIsStartRegion.
 */
using GameCore;
using OBBENOR;
using core.skill;

public class ChangeIsStartRegion : CUserAction
{
    private int m_nTag;

    public ChangeIsStartRegion()
    {
        m_nTag = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new ChangeIsStartRegion();
    }

    public override string GetActionName()
    {
        return "ChangeIsStartRegion";
    }

    //------------------------------------------
    // Function:	ÉčÖĂ˛ÎĘý
    //------------------------------------------
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // The tag is kept as an int and passed unchanged; this action gives no meaning to its
        // values.
        if (!DEFINE_NUMBER_PARAM(out m_nTag))
        {
            return false;
        }

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // Requires a CRoomSceneController unit; the as cast gives null for other types.
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;

        pRoomSceneController.SetIsStartRegion(m_nTag);

        return true;
    }
}
