/*
 * Ends an online scene as message type 612. It carries an ECliRetCode result and a total damage
 * value, read in Marshal's order. Process first stores the damage on the arena controller when the
 * current map is EMT_REAL_ZHENGBA. It then posts a success or fail campaign message depending on
 * the result. The two steps are independent, so the message is posted even when there is no scene.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_FinishOnlineScene : CProtocol
{
    public const uint PROTOCOL_TYPE = 612u;

    public ECliRetCode m_eResult;
    public uint m_dwTotalDamage;

    public PtcG2CNtf_FinishOnlineScene()
        : base(612u)
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwTotalDamage = 0;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_dwTotalDamage = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return (new PtcG2CNtf_FinishOnlineScene());
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData data = this.CreateData();
        stream.Marshal(this);
        stream.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(this.m_eResult);
        os.Marshal(this.m_dwTotalDamage);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref this.m_eResult);
        os.UnMarshal(ref this.m_dwTotalDamage);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore ca = (CCore)pNetworkCallBack;
        if (ca.Scene != null)
        {
            if (ca.Scene.MapCfg.MapType == EMapType.EMT_REAL_ZHENGBA)
            {
                // The as-cast yields null when the scene's controller is some other type, and the
                // damage is then not stored.
                CArenaSceneController acoi = ca.Scene.SceneController as CArenaSceneController;
                if (acoi != null)
                {
                    acoi.AllDamage = m_dwTotalDamage;
                }
            }
        }

        // Only ECRC_SUCCESS counts as success; every other code posts FailCampaignMessage.
        if (m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            // Send Success Message
            ca.MessageDispatcher.PostMessage(new SuccessCampaignMessage());
        }
        else
        {
            // Send Fail Message
            ca.MessageDispatcher.PostMessage(new FailCampaignMessage());
        }
    }
} //Class_end
