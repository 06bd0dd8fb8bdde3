/*
 * A condition that reads one region value, kept in m_nRegionID, and passes when the room scene
 * controller reports that region's static NPCs cleared.
 */
using OBBENOR;
using GameCore;

public class RegionStaticNpcClear : CConditionBase
{

    private int m_nRegionID;

    public RegionStaticNpcClear()
    {

        m_nRegionID = 0;
    }


    public override CConditionBase CreateCopy()
    {

        // The copy starts with a zero region value rather than this instance's value.
        return new RegionStaticNpcClear();
    }
    public override string GetConditionName()
    {

        return "RegionStaticNpcClear";
    }

    protected override bool _DefineParam(CStringTable roStringTable)
    {

        if (!DEFINE_NUMBER_PARAM(out m_nRegionID))
        {
            return false;
        }

        return true;
    }

    protected override bool _Check(IAiUnit pAiUnit)
    {

        // This condition expects its AI unit to be a CRoomSceneController rather than a CUnit.
        CRoomSceneController cRoomSceneController = pAiUnit as CRoomSceneController;

        return cRoomSceneController.RegionStaticNpcClear(m_nRegionID);
    }
}
