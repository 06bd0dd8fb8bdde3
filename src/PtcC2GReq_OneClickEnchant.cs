/*
 * Sends a uint hero id and an EKungfuPos slot as protocol type 646, written and read in that
 * order; Clone copies the pair by round-tripping through a fresh stream.
 */
using OBBENOR;

public class PtcC2GReq_OneClickEnchant : CProtocol
{
    public const uint PROTOCOL_TYPE = 646u;
    public uint m_dwRoleID;     // 英雄ID
    /// <summary>
    /// Starts at KUNGFU_POS_NONE in the constructor and again after Clear.
    /// </summary>
    public EKungfuPos m_eKungfuPos;     // 孔位
    public PtcC2GReq_OneClickEnchant() : base(PROTOCOL_TYPE)
	{
        m_dwRoleID = 0u;
        m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
	}
	public override void Clear()
	{
        m_dwRoleID = 0u;
        m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
	}
	public override bool IsCanCache()
	{
		return true;
	}
    public override CData CreateData()
    {
        return new PtcC2GReq_OneClickEnchant();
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
        ((IOctetsStream)oCOctetsStream).Marshal(m_dwRoleID);
        // The enum goes through COctetsStream's own Marshal overload rather than the IOctetsStream
        // one used for the uint, and UnMarshal mirrors this with the ref overload.
        oCOctetsStream.Marshal(m_eKungfuPos);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_dwRoleID);
        oCOctetsStream.UnMarshal(ref m_eKungfuPos);
		return os;
	}
};
