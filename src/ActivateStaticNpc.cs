/*
 * Script action that takes one region index and, when run, hands it to the room scene controller's
 * ActivateStaticNpc.
 */
using GameCore;
using OBBENOR;

public class ActivateStaticNpc : CUserAction
{
    private int m_nRegionIndex;

    public ActivateStaticNpc()
    {
        m_nRegionIndex = 0;
    }

    /// <summary>
    /// The copy is built fresh with a zero region index, so parameters must be defined again
    /// through _DefineParam.
    /// </summary>
    public override CActionBase CreateCopy()
    {
        return new ActivateStaticNpc();
    }

    public override string GetActionName()
    {
        return "ActivateStaticNpc";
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
        // The unit is expected to be a CRoomSceneController, because the as cast yields null
        // otherwise.
        CRoomSceneController pRoomSceneController = pAiUnit as CRoomSceneController;

        pRoomSceneController.ActivateStaticNpc(m_nRegionIndex);
        return true;
    }
}
