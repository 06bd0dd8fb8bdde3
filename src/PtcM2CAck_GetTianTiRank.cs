/*
 * Receives two ranks from the server, the all-server rank and the local-server rank, and copies
 * both onto the TianTi processor. The all-server rank is marshalled first. Clone copies the
 * message by passing it through a new stream.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// 获取天梯排名
/// </summary>
public class PtcM2CAck_GetTianTiRank : CProtocol
{
    public const uint PROTOCOL_TYPE = 617;

    //所有区排名
    public uint m_dwAllServerRank;

    //本区排名
    public uint m_dwLocalServerRank;
    public PtcM2CAck_GetTianTiRank()
        : base(617)
    {
        // Both ranks start at zero, which is also what Clear restores.
        this.m_dwAllServerRank = 0;
        this.m_dwLocalServerRank = 0;

    }

    public override void Clear()
    {
        this.m_dwAllServerRank = 0;
        this.m_dwLocalServerRank = 0;

    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcM2CAck_GetTianTiRank();
    }

    public override CData Clone()
    {
        COctetsStream _os_ = new COctetsStream();
        CData ret = CreateData();

        _os_.Marshal(this);
        _os_.UnMarshal(ret);

        return ret;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        // The field order on the wire is all-server then local; reordering only Marshal or only
        // UnMarshal would swap the two ranks.
        _os_.Marshal(this.m_dwAllServerRank);
        _os_.Marshal(this.m_dwLocalServerRank);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        _os_.UnMarshal(ref this.m_dwAllServerRank);
        _os_.UnMarshal(ref this.m_dwLocalServerRank);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore _pCore = (CCore)pNetworkCallBack;
        // Both ranks are stored as received, including zero, and each assignment replaces the
        // previous value.
        _pCore.TianTiProcessor.LocalServerRank = this.m_dwLocalServerRank;
        _pCore.TianTiProcessor.AllServerRank = this.m_dwAllServerRank;
    }


}
