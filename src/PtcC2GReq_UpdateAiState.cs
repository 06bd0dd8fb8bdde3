/*
 * Carries a map type and a one-byte AI state as message type 795, defaulting to EMT_HOME and 0.
 * Marshal writes the enum through the COctetsStream cast and then the byte. UnMarshal reads them
 * back in that order.
 */
using OBBENOR;

public class PtcC2GReq_UpdateAiState : CProtocol
{
    public const uint PROTOCOL_TYPE = 795u;

    public EMapType m_eMapType;
    public byte m_btAiState;

    public PtcC2GReq_UpdateAiState()
        : base(795u)
    {
        m_eMapType = EMapType.EMT_HOME;
        m_btAiState = 0;
    }

    /// <summary>
    /// Restores the constructor's defaults, so a reused instance looks new.
    /// </summary>
    public override void Clear()
    {
        m_eMapType = EMapType.EMT_HOME;
        m_btAiState = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return (new PtcC2GReq_UpdateAiState());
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
        stream.Marshal(this.m_eMapType);
        os.Marshal(this.m_btAiState);
        return os;
    }

    /// <summary>
    /// If os is not a COctetsStream, this cast throws InvalidCastException before anything is read.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref this.m_eMapType);
        os.UnMarshal(ref this.m_btAiState);
        return os;
    }
}
