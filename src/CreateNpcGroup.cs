/*
 * Script action that reads a region index and a group index and asks the room scene controller to
 * create that NPC group.
 */
using GameCore;
using OBBENOR;

public class CreateNpcGroup : CUserAction
{
    private int m_nRegionIndex;
    private int m_nGroupIndex;

    public CreateNpcGroup()
    {
        m_nRegionIndex = 0;
        m_nGroupIndex = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new CreateNpcGroup();
    }

    public override string GetActionName()
    {
        return "CreateNpcGroup";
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
        if (!DEFINE_NUMBER_PARAM(out m_nGroupIndex))
        {
            return false;
        }

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;
        // The arguments are passed in region, group order, which matches the order they were
        // defined.
        pRoomSceneController.CreateNpcGroup(m_nRegionIndex, m_nGroupIndex); 

        return true;
    }
}
