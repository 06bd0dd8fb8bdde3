/*
 * Decodes message type 483: a map ID followed by an ECliRetCode result, defaulting to map 0 and
 * ECRC_SUCCESS. Marshal writes the ushort through the interface and the enum through the
 * COctetsStream cast. UnMarshal reads them back in that order, and Clone copies by round-tripping
 * through a fresh stream.
 */
using GameCore;
using OBBENOR;

public class PtcG2CAck_ResetSaoDang : CProtocol
{
    public const uint PROTOCOL_TYPE = 483u;

    public ushort m_wMapID;
    public ECliRetCode m_eResult;

    public PtcG2CAck_ResetSaoDang()
        : base(483u)
    {
        m_wMapID = 0;
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_wMapID = 0;
        m_eResult = ECliRetCode.ECRC_SUCCESS;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return (new PtcG2CAck_ResetSaoDang());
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
        os.Marshal(this.m_wMapID);
        stream.Marshal(this.m_eResult);
        return os;
    }

    /// <summary>
    /// A stream that is not a COctetsStream fails at this cast before the map ID is read.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.UnMarshal(ref this.m_wMapID);
        stream.UnMarshal(ref this.m_eResult);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore ca = (CCore)pNetworkCallBack;

    }
} //Class_end
