/*
 * Script action that takes a group index and a region index and announces a new NPC wave through
 * the scene's message dispatcher. On WUSHUANG maps it also posts the next group number, logs it
 * and stores it as the current group on the core's WuShuang object.
 */
using core.scene;
using core.message;
using GameCore;
using OBBENOR;

public class BeforeWuShuangGroup : CUserAction
{
    private int m_nGroupIndex;
    private int m_nRegionIndex;

    public BeforeWuShuangGroup()
    {
        m_nGroupIndex  = 0;
        m_nRegionIndex = 0;
    }

    public override CActionBase CreateCopy()
    {
        return new BeforeWuShuangGroup();
    }

    public override string GetActionName()
    {
        return "BeforeWuShuangGroup";
    }

    //------------------------------------------
    // Function:	ÉčÖĂ˛ÎĘý
    //------------------------------------------
    protected override bool _DefineParam(CStringTable roStringTable)
    {
        // The group index is defined before the region index, which is the reverse of
        // CreateNpcGroup's order.
        if (!DEFINE_NUMBER_PARAM(out m_nGroupIndex))
        {
            return false;
        }
        if (!DEFINE_NUMBER_PARAM(out m_nRegionIndex))
        {
            return false;
        }

        return true;
    }

    protected override bool _Execute(IAiUnit pAiUnit)
    {
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;

        // The message constructor takes the region first and the group second, the opposite of the
        // field definition order above.
        NewNpcWaveMessage scMassage = new NewNpcWaveMessage(m_nRegionIndex, m_nGroupIndex);
        pRoomSceneController.Scene.Core.MessageDispatcher.PostMessage(scMassage);

        // Example with group 2 on a WUSHUANG map: NextGroupMessage(3) is posted, "next wave 3" is
        // logged and CurGroup becomes 3. On other map types only the wave message is sent.
        if (pRoomSceneController.Scene.MapCfg.MapType == EMapType.EMT_WUSHUANG)
        {
            NextGroupMessage scMassage2 = new NextGroupMessage(m_nGroupIndex + 1);
            pRoomSceneController.Scene.Core.MessageDispatcher.PostMessage(scMassage2);
            CLogProcessor.Instance().LOG_INF("next wave {0}", m_nGroupIndex + 1);

            pRoomSceneController.Scene.Core.GetWuShuang().CurGroup = m_nGroupIndex + 1;
        }
        return true;
    }
}
