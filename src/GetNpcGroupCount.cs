/*
 * Script action that reads a region index and returns that region's NPC group count as its result
 * value; it does not change the scene.
 */
using core.skill;
using OBBENOR;
using GameCore;

public class GetNpcGroupCount : CUserAction
{
    private int m_nRegionIndex;

    public GetNpcGroupCount()
    {
        m_nRegionIndex = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new GetNpcGroupCount();
    }

    public override string GetActionName()
    {
        return "GetNpcGroupCount";
    }

    //------------------------------------------
    // Function:	ÉčÖĂ˛ÎĘý
    //------------------------------------------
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
        // The as cast gives null when the unit is not a CRoomSceneController.
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;

        // The count is stored in the inherited m_dReturn field, which is where this action's
        // result goes, and the method still returns true.
        m_dReturn = pRoomSceneController.GetNpcGroupCount(m_nRegionIndex);
        return true;
    }
}
