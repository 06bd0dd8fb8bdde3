/*
 * A condition that reads one region index and passes when the room scene controller's
 * RegionPreNpcClear returns true for that region.
 */
using OBBENOR;
using GameCore;

public class RegionPreGroupClear : CConditionBase
{

    private int m_nRegionIndex;

    public RegionPreGroupClear()
    {

        m_nRegionIndex = 0;
    }


    public override CConditionBase CreateCopy()
    {

        // The copy starts with region index zero rather than this instance's value.
        return new RegionPreGroupClear();
    }
    public override string GetConditionName()
    {

        return "RegionPreGroupClear";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {

        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {

        // This condition expects its AI unit to be a CRoomSceneController rather than a CUnit.
        CRoomSceneController cRoomSceneController = pAiUnit as CRoomSceneController;

        return cRoomSceneController.RegionPreNpcClear(m_nRegionIndex);
    }
}
