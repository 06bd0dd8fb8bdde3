/*
 * Decodes message type 639: a 64-bit scene ID, a ushort map ID and a NtfEnterSceneInfo record. It
 * forwards all three unchanged to CCore.OnAfterEnterScene. Primitives are read through the
 * interface and the record through the COctetsStream cast, in the order Marshal writes them. Clone
 * depends on that match for its round-trip copy.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_AfterEnterScene : CProtocol
{
    public const uint PROTOCOL_TYPE = 639u;

    public ulong m_qwSceneID;
    public ushort m_wMapID;
    public NtfEnterSceneInfo m_oNtfEnterSceneInfo;

    public PtcG2CNtf_AfterEnterScene()
        : base(639u)
    {
        m_qwSceneID = 0;
        m_wMapID = 0;
        // The record is built once here; Clear empties it in place.
        m_oNtfEnterSceneInfo = new NtfEnterSceneInfo();
    }

    public override void Clear()
    {
        m_qwSceneID = 0;
        m_wMapID = 0;
        m_oNtfEnterSceneInfo.Clear();
    }

    public override CData CreateData()
    {
        return (new PtcG2CNtf_AfterEnterScene());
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
        os.Marshal(this.m_qwSceneID);
        os.Marshal(this.m_wMapID);
        stream.Marshal(this.m_oNtfEnterSceneInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.UnMarshal(ref this.m_qwSceneID);
        os.UnMarshal(ref this.m_wMapID);
        stream.UnMarshal(this.m_oNtfEnterSceneInfo);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore ca = (CCore)pNetworkCallBack;
        // Unlike the scene notices that test ca.Scene for null, this one forwards without any
        // check.
        ca.OnAfterEnterScene(m_qwSceneID, m_wMapID, m_oNtfEnterSceneInfo);
    }
} //Class_end
