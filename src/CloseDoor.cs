/*
 * Script action that reads one region index and passes it to the room scene controller's
 * CloseDoor. CloseAllDoor is the variant that takes no parameters.
 */
using GameCore;
using OBBENOR;

public class CloseDoor : CUserAction
{
    private int m_nRegionIndex;

    public CloseDoor()
    {
        m_nRegionIndex = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new CloseDoor();
    }

    public override string GetActionName()
    {
        return "CloseDoor";
    }

    //------------------------------------------
    // Function:	ÉčÖĂ˛ÎĘý
    //------------------------------------------
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // Failing to define the index makes parameter setup fail; otherwise the index stays 0 from
        // the constructor.
        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Always returns true and does not report the outcome of closing the door.
    /// </summary>
    protected override bool _Execute(IAiUnit pAiUnit)
    {
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;

        pRoomSceneController.CloseDoor(m_nRegionIndex);

        return true;
    }
}
