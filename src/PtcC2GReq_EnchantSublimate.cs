/*
 * Carries one uint hero id as protocol type 751; Marshal and UnMarshal move that single value
 * through a COctetsStream, and Clone copies by round-tripping through a fresh stream.
 */
using OBBENOR;

public class PtcC2GReq_EnchantSublimate : CProtocol
{
    public const uint PROTOCOL_TYPE = 751u;
    public uint m_dwRoleID;     // 需要升华附魂的英雄ID
    public PtcC2GReq_EnchantSublimate() : base(PROTOCOL_TYPE)
	{
        m_dwRoleID = 0u;
	}
	/// <summary>
	/// Puts m_dwRoleID back to the constructor's 0, so after Clear the instance matches a newly
	/// built one.
	/// </summary>
	public override void Clear()
	{
        m_dwRoleID = 0u;
	}
	public override bool IsCanCache()
	{
		return true;
	}
    public override CData CreateData()
    {
        return new PtcC2GReq_EnchantSublimate();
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
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_dwRoleID);
		return os;
	}
};
