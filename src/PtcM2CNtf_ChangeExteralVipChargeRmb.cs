/*
 * Receives a single ulong from the server and writes it into the account summary's external VIP
 * charge field. Marshal and UnMarshal carry only that value, and Clone copies the message by
 * round-tripping it through a new stream.
 */
using GameCore;
using OBBENOR;

public class PtcM2CNtf_ChangeExteralVipChargeRmb : CProtocol
{
    public const uint PROTOCOL_TYPE = 797;

    public ulong m_qwExteralVipChargeRmb;
    public PtcM2CNtf_ChangeExteralVipChargeRmb()
        : base(797)
    {
        // Zero is both the constructor default and what Clear restores.
        this.m_qwExteralVipChargeRmb = 0;

    }

    public override void Clear()
    {
        this.m_qwExteralVipChargeRmb = 0;

    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcM2CNtf_ChangeExteralVipChargeRmb();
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

        _os_.Marshal(this.m_qwExteralVipChargeRmb);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        // The value is read by ref directly into the field.
        _os_.UnMarshal(ref this.m_qwExteralVipChargeRmb);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore _pCore = (CCore)pNetworkCallBack;
        // This is a plain overwrite: a value lower than the stored one, or zero, still replaces
        // it.
        _pCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_qwExteralVipChargeRmb = m_qwExteralVipChargeRmb;
    }


}
