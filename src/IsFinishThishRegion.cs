/*
 * Script condition that reads a region index and a group index and compares them with the progress
 * stored on the room scene controller. It is true once the controller has reached that region and
 * group.
 */
using GameCore;
using System.Runtime.CompilerServices;
using OBBENOR;
using core.scene;

public class IsFinishThishRegion : CConditionBase
{
    private int m_nRegionIndex;
    private int m_nGroupIndex;

    public IsFinishThishRegion()
    {
        m_nRegionIndex = 0;
        m_nGroupIndex = 0;
    }

    public override CConditionBase CreateCopy()
    {
        return new IsFinishThishRegion();
    }

    public override string GetConditionName()
    {
        return "IsFinishThishRegion";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {
        if (!DEFINE_NUMBER_PARAM(out this.m_nRegionIndex))
        {
            return false;
        }
        if (!DEFINE_NUMBER_PARAM(out this.m_nGroupIndex))
        {
            return false;
        }
        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;
        // A unit that is not a room scene controller gives false.
        if (pRoomSceneController == null)
        {
            return false;
        }
        // A later completed region is enough on its own; in the same region, the completed group
        // must be at least the given one. Example: with server region 2 and group 1, parameters
        // (2,3) give false, (2,1) give true and (1,9) give true.
        return (pRoomSceneController.m_nServerCompleteRegion > this.m_nRegionIndex)
            || ((pRoomSceneController.m_nServerCompleteRegion == this.m_nRegionIndex) && (pRoomSceneController.m_nServerCompleteGroup >= this.m_nGroupIndex));
    }
}
