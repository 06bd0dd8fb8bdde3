/*
 * Script action that takes one region index and passes it to the room scene controller's
 * CreatePreNpc. ActivatePreGroup sends the same kind of index to ActivatePreNpc.
 */
using GameCore;
using OBBENOR;

public class CreatePreGroup : CUserAction
{
    private int m_nRegionIndex;

    public CreatePreGroup()
    {
        m_nRegionIndex = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new CreatePreGroup();
    }

    public override string GetActionName()
    {
        return "CreatePreGroup";
    }

    //------------------------------------------
    // Function:	ÉčÖĂ˛ÎĘý
    //------------------------------------------
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // If the index cannot be defined, setup fails; otherwise the index keeps its constructor
        // value of 0.
        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // Requires a CRoomSceneController unit.
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;
        pRoomSceneController.CreatePreNpc(m_nRegionIndex);

        return true;
    }
}
