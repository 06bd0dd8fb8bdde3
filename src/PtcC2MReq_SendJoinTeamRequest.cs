/*
 * Carries a 32-bit team ID, m_dwTeamID, under PROTOCOL_TYPE 241. Marshal writes that one field and
 * UnMarshal reads it back into the same field. Clone sends this through a fresh COctetsStream into
 * a new instance, so the copy holds the same team ID.
 */
using System;

public class PtcC2MReq_SendJoinTeamRequest : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 241;
    public UInt32 m_dwTeamID;
    public PtcC2MReq_SendJoinTeamRequest()
        : base(PROTOCOL_TYPE)
    {
        m_dwTeamID = 0;
    }

    public override void Clear()
    {
        m_dwTeamID = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2MReq_SendJoinTeamRequest();
    }

    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    // Tmarshal
    #region Marshal/UnMarshal

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        // The UInt32 overload follows from the field's type, so changing its width changes both
        // the bytes Marshal emits and the bytes UnMarshal expects.
        octetsStream.Marshal(this.m_dwTeamID);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        octetsStream.UnMarshal(ref this.m_dwTeamID);
        return os;
    }
    #endregion Marshal/UnMarshal

}
