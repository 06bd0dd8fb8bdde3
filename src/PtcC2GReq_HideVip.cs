/*
 * Carries a single bool as protocol type 654; Marshal writes it and UnMarshal reads it back
 * through a COctetsStream, and Clone copies by round-tripping.
 */
using OBBENOR;

public class PtcC2GReq_HideVip : CProtocol
{
    public const uint PROTOCOL_TYPE = 654u;
    /// <summary>
    /// Defaults to false in both the constructor and Clear, so an untouched message sends false.
    /// </summary>
    public bool m_bHideVip;
    public PtcC2GReq_HideVip() : base(PROTOCOL_TYPE)
	{
        m_bHideVip = false;
	}
	public override void Clear()
	{
        m_bHideVip = false;
	}
	public override bool IsCanCache()
	{
		return true;
	}
    public override CData CreateData()
    {
        return new PtcC2GReq_HideVip();
    }
	public override CData Clone()
	{
		COctetsStream oCOctetsStream = new COctetsStream();
		CData kCData = CreateData();
		oCOctetsStream.Marshal((CData)this);
		oCOctetsStream.UnMarshal(kCData);
		return kCData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
        ((IOctetsStream)oCOctetsStream).Marshal(m_bHideVip);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		// Reading through ref overwrites the field, replacing whatever value it held.
		COctetsStream oCOctetsStream = (COctetsStream)os;
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_bHideVip);
		return os;
	}
};
