/*
 * Receives the time of the last charge for a Tili package and copies it into the account summary.
 * The message is a single uint, written and read back in the same way, and Clone copies it by
 * passing it through a new stream.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// 上次充值体力礼包的时间, 用来判断是否买过体力礼包
/// </summary>
public class PtcM2CNtf_LastChargeTiliTime : CProtocol
{
    public const uint PROTOCOL_TYPE = 550;

    //上次充值体力礼包的时间
    public uint m_dwLastChargeTiliTime;
    public PtcM2CNtf_LastChargeTiliTime()
        : base(550)
    {
        // Zero is both the constructor default and what Clear restores.
        this.m_dwLastChargeTiliTime = 0;

    }

    public override void Clear()
    {
        this.m_dwLastChargeTiliTime = 0;

    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcM2CNtf_LastChargeTiliTime();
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

        _os_.Marshal(this.m_dwLastChargeTiliTime);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        // The value is read by ref directly into the field.
        _os_.UnMarshal(ref this.m_dwLastChargeTiliTime);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore _pCore = (CCore)pNetworkCallBack;
        // Overwrites the stored time unconditionally, so an earlier time or zero from the server
        // replaces a later stored one.
        _pCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwLastChargeTiliTime = m_dwLastChargeTiliTime;
    }


}
