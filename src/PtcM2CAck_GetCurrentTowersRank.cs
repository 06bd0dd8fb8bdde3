/*
 * Holds the server's reply to a query for the current rank: a result code followed by a rank,
 * marshalled in that order. Process casts the callback to CCore but stores neither field, so
 * receiving this message changes no client state. Clone copies the message through a stream.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// 获取当前scene当前英雄排名
/// </summary>
public class PtcM2CAck_GetCurrentTowersRank : CProtocol
{
    public const uint PROTOCOL_TYPE = 666;

    //错误码
    public ECliRetCode m_eResult;

    //当前排名
    public uint m_dwRank;
    public PtcM2CAck_GetCurrentTowersRank()
        : base(666)
    {
        // A fresh or cleared instance reads as success with rank 0 until UnMarshal fills it.
        this.m_eResult = ECliRetCode.ECRC_SUCCESS;
        this.m_dwRank = 0;

    }

    public override void Clear()
    {
        this.m_eResult = ECliRetCode.ECRC_SUCCESS;
        this.m_dwRank = 0;

    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcM2CAck_GetCurrentTowersRank();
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

        // The result code is written before the rank, and UnMarshal must read them in the same
        // order.
        _os_.Marshal(this.m_eResult);
        _os_.Marshal(this.m_dwRank);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        _os_.UnMarshal(ref this.m_eResult);
        _os_.UnMarshal(ref this.m_dwRank);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The cast is the only step; neither m_eResult nor m_dwRank is read here.
        CCore _pCore = (CCore)pNetworkCallBack;
    }


}
