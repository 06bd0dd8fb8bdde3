/*
 * Script action that reads one region index and asks the room scene controller to create that
 * region's static NPCs. ActivateStaticNpc works with the same index.
 */
using GameCore;
using OBBENOR;
using core.skill;

public class CreateStaticNpc : CUserAction
{
    private int m_nRegionIndex;

    public CreateStaticNpc()
    {
        m_nRegionIndex = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new CreateStaticNpc();
    }

    public override string GetActionName()
    {
        return "CreateStaticNpc";
    }

    //------------------------------------------
    // Function:	ÉčÖĂ˛ÎĘý
    //------------------------------------------
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // Setup fails here when the index is not defined; with no failure, the index stays zero
        // until it is defined.
        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // The as cast gives null for any unit that is not a CRoomSceneController.
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;

        pRoomSceneController.CreateStaticNpc(m_nRegionIndex);

        return true;
    }
}
