/*
 * An action that reads one region index and asks the room scene controller, not a unit, to open
 * that region's door.
 */
using OBBENOR;
using GameCore;

public class OpenDoor : CUserAction
{

    private int m_nRegionIndex;

    public OpenDoor()
    {

        m_nRegionIndex = 0;
    }


    public override CActionBase CreateCopy()
    {

        return new OpenDoor();
    }
    public override string GetActionName()
    {

        return "OpenDoor";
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

        cRoomSceneController.OpenDoor(m_nRegionIndex);

        // Always reports success, and m_dReturn is not assigned here.
        return true;
    }
}
