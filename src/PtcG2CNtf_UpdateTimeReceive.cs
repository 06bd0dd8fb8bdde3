/*
 * Receives one byte from the server, passes it to the account and then refreshes the buy notice.
 * Marshal, UnMarshal and Clone each handle only that byte.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_UpdateTimeReceive : CProtocol
{
    public const uint PROTOCOL_TYPE = 611;
    //领取体力时间限制
    public byte m_btTimeReceive;
    public PtcG2CNtf_UpdateTimeReceive()
        : base(611)
    {
        // Zero is both the constructor default and what Clear restores.
        this.m_btTimeReceive = 0;

    }

    public override void Clear()
    {
        this.m_btTimeReceive = 0;

    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateTimeReceive();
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

        _os_.Marshal(this.m_btTimeReceive);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        // The byte is read by ref straight into the field, with no range check.
        _os_.UnMarshal(ref this.m_btTimeReceive);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore _pCore = (CCore)pNetworkCallBack;
        // The raw byte goes to the account unchanged, and the UpdateBuyTiliNotice refresh runs
        // only after the account has been updated.
        _pCore.Account.UpdateTimeReceive(m_btTimeReceive);
        _pCore.NoticeProcessor.UpdateBuyTiliNotice();
    }


}
