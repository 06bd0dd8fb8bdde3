/*
 * Receives a success flag and an EEnChouType as message type 397 and forwards them to the core's
 * message dispatcher. UnMarshal reads the bool and then the enum, matching Marshal's order.
 * Process wraps both values in a ChangeEnChouMessage and posts it, so whatever listens to the
 * dispatcher reacts rather than this class.
 */
using GameCore;
using OBBENOR;
using core.scene;

public class PtcG2CAck_ChangeEnChouType : CProtocol
{
    public const uint PROTOCOL_TYPE = 397u;

    public bool m_bSuccess;
    public EEnChouType m_eEnChouType;

    public PtcG2CAck_ChangeEnChouType()
        : base(397u)
    {
        m_bSuccess = false;
        m_eEnChouType = EEnChouType.EECT_YYL;
    }

    public override void Clear()
    {
        m_bSuccess = false;
        m_eEnChouType = EEnChouType.EECT_YYL;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return (new PtcG2CAck_ChangeEnChouType());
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
        os.Marshal(this.m_bSuccess);
        stream.Marshal(this.m_eEnChouType);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.UnMarshal(ref this.m_bSuccess);
        stream.UnMarshal(ref this.m_eEnChouType);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The callback is taken to be the CCore; any other implementation makes this cast throw.
        CCore ca = (CCore)pNetworkCallBack;

        // The enum is cast to int for the message. The flag is passed unchanged, and the message
        // is posted even when the flag is false.
        ChangeEnChouMessage ecMsg = new ChangeEnChouMessage((int)m_eEnChouType, m_bSuccess);
        ca.MessageDispatcher.PostMessage(ecMsg);
    }
} //Class_end
