/*
 * A condition that reads a region index and then a group index, passing when the room scene
 * controller reports that group in that region cleared.
 */
using OBBENOR;
using GameCore;

public class RegionClear : CConditionBase
{

    private int m_nRegionIndex;
	private int m_nGroupIndex;

    public RegionClear()
    {

        m_nRegionIndex = 0;
		m_nGroupIndex = 0;
    }


    public override CConditionBase CreateCopy()
    {

        return new RegionClear();
    }
    public override string GetConditionName()
    {

        return "RegionClear";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {

        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

		// Read only after the region index succeeded; failure of either read fails definition.
		if (!DEFINE_NUMBER_PARAM(out m_nGroupIndex))
        {
            return false;
        }
        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {

        // This condition expects its AI unit to be a CRoomSceneController rather than a CUnit.
        CRoomSceneController cRoomSceneController = pAiUnit as CRoomSceneController;
        return cRoomSceneController.RegionClear(m_nRegionIndex, m_nGroupIndex);
    }
}
