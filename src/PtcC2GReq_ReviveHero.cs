/*
 * Carries one uint hero id as protocol type 774; Marshal and UnMarshal move that value through a
 * COctetsStream, and Clone copies by round-tripping through a fresh stream.
 */
using OBBENOR;

public class PtcC2GReq_ReviveHero : CProtocol
{
    // 复活英雄
    public const uint PROTOCOL_TYPE = 774u;
    public uint m_dwRoleID;     // 英雄ID
    public PtcC2GReq_ReviveHero() : base(PROTOCOL_TYPE)
	{
        m_dwRoleID = 0u;
	}
	public override void Clear()
	{
        // Resets to 0, the same value the constructor sets.
        m_dwRoleID = 0u;
	}
	public override bool IsCanCache()
	{
		return true;
	}
    public override CData CreateData()
    {
        return new PtcC2GReq_ReviveHero();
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
		// The cast requires a COctetsStream; any other IOctetsStream implementation throws
		// InvalidCastException before anything is read.
		COctetsStream oCOctetsStream = (COctetsStream)os;
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_dwRoleID);
		return os;
	}
};
