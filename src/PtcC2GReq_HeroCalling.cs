/*
 * Holds one uint hero id under protocol type 163; Marshal writes it, UnMarshal reads it back, and
 * Clone chains the two on a fresh COctetsStream to produce an independent copy.
 */
using OBBENOR;

public class PtcC2GReq_HeroCalling : CProtocol
{
    public const uint PROTOCOL_TYPE = 163u;
    public uint m_dwRoleID;     // 英雄ID
    public PtcC2GReq_HeroCalling() : base(PROTOCOL_TYPE)
	{
        m_dwRoleID = 0u;
	}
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
        return new PtcC2GReq_HeroCalling();
    }
	public override CData Clone()
	{
		COctetsStream oCOctetsStream = new COctetsStream();
		CData kCData = CreateData();
		// The new stream holds only what Marshal just put in, and UnMarshal then reads exactly
		// that into kCData.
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
