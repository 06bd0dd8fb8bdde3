/*
 * Script condition that reads one region index and holds true while the room scene controller
 * reports a player in that region.
 */
using GameCore;
using OBBENOR;
using core.skill;

public class HasPlayer : CConditionBase
{
    private int m_nRegionIndex;

    public HasPlayer()
    {
        m_nRegionIndex = 0;
    }

    public override CConditionBase CreateCopy()
    {
        return new HasPlayer();
    }

    public override string GetConditionName()
    {
        return "HasPlayer";
    }
    //------------------------------------------
    // Function:	ÉčÖĂ˛ÎĘý
    //------------------------------------------
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // Failing to define the index fails parameter setup; the constructor leaves it at 0 until
        // then.
        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {
        // The as cast gives null for any unit that is not a room scene controller.
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;
        return  pRoomSceneController.HasPlayerInRegion(m_nRegionIndex);
    }
}
