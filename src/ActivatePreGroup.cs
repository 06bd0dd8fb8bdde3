/*
 * Script action that reads one region index and, when run, passes it to the room scene
 * controller's ActivatePreNpc. The index starts at zero and is filled only by _DefineParam.
 */
using GameCore;
using OBBENOR;

public class ActivatePreGroup : CUserAction
{
    private int m_nRegionIndex;

    public ActivatePreGroup()
    {
        m_nRegionIndex = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new ActivatePreGroup();
    }

    public override string GetActionName()
    {
        return "ActivatePreGroup";
    }

    //------------------------------------------
    // Function:	ÉčÖĂ˛ÎĘý
    //------------------------------------------
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // ˛ÎĘýŐýČ·ĐÔ¶ÁČˇ
        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        // Only a CRoomSceneController unit is supported: the as cast gives null for any other unit
        // type.
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;

        pRoomSceneController.ActivatePreNpc(m_nRegionIndex);

        return true;
    }
}
