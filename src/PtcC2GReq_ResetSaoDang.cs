/*
 * Carries one map ID as message type 476. Marshal writes m_wMapID as a ushort and UnMarshal reads
 * it back from the same position. Clone relies on that match to copy the message through a fresh
 * stream.
 */
using OBBENOR;

public class PtcC2GReq_ResetSaoDang : CProtocol
{
    public const uint PROTOCOL_TYPE = 476u;

    public ushort m_wMapID;

    public PtcC2GReq_ResetSaoDang()
        : base(476u)
    {
        m_wMapID = 0;
    }

    /// <summary>
    /// Resets the map ID to the same zero the constructor sets, so a reused instance matches a new
    /// one.
    /// </summary>
    public override void Clear()
    {
        m_wMapID = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return (new PtcC2GReq_ResetSaoDang());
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
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.UnMarshal(ref this.m_wMapID);
        return os;
    }
}
