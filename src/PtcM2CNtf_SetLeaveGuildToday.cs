/*
 * Carries one flag, written and read as a single bool. Process copies that flag into the account
 * summary info kept by the core's account object. It answers true to IsCanCache, and Clone copies
 * the message through a marshal and unmarshal round trip.
 */
using OBBENOR;
using GameCore;

public class PtcM2CNtf_SetLeaveGuildToday : CProtocol
{
    public const uint PROTOCOL_TYPE = 790;

    public bool m_bLeaveGuildToday;

    public PtcM2CNtf_SetLeaveGuildToday()
        : base(PROTOCOL_TYPE)
    {
        m_bLeaveGuildToday = false;
    }

    public override void Clear()
    {
        m_bLeaveGuildToday = false;
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcM2CNtf_SetLeaveGuildToday();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData other = this.CreateData();

        os.Marshal(this);
        os.UnMarshal(other);
        return other;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream MarshalStream = (COctetsStream)os;
        // The bool is the only field, so the payload is just this one value.
        MarshalStream.Marshal(this.m_bLeaveGuildToday);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream UnMarshalStream = (COctetsStream)os;
        UnMarshalStream.UnMarshal(ref this.m_bLeaveGuildToday);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pMyCore = (CCore)pNetworkCallBack;
        // Overwrites the stored flag with the received value, whether true or false; every object
        // along this member chain must be non-null, or the assignment throws.
        pMyCore.GetAccount().AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_bLeaveGuildToday = m_bLeaveGuildToday;
    }
}
