/*
 * Carries two uint ids and a bool flag as protocol type 524; Marshal writes master id, apprentice
 * id, then m_bUseItem, and UnMarshal must read the same three in the same order.
 */
using OBBENOR;

public class PtcC2GReq_HeroInherit : CProtocol
{
    public const uint PROTOCOL_TYPE = 524u;
    public uint m_dwMasterID;
    public uint m_dwApprenticeID;
    public bool m_bUseItem;
    public PtcC2GReq_HeroInherit() : base(PROTOCOL_TYPE)
	{
        m_dwMasterID = 0u;
        m_dwApprenticeID = 0u;
        m_bUseItem = false;
	}
	public override void Clear()
	{
        // Restores all three fields to the constructor's values.
        m_dwMasterID = 0u;
        m_dwApprenticeID = 0u;
        m_bUseItem = false;
	}
	public override bool IsCanCache()
	{
		return true;
	}
    public override CData CreateData()
    {
        return new PtcC2GReq_HeroInherit();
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
		// Example: master 5, apprentice 9, flag true are written as 5, 9, true; swapping two lines
		// here without the same swap in UnMarshal would load 9 into m_dwMasterID.
		COctetsStream oCOctetsStream = (COctetsStream)os;
        ((IOctetsStream)oCOctetsStream).Marshal(m_dwMasterID);
        ((IOctetsStream)oCOctetsStream).Marshal(m_dwApprenticeID);
        ((IOctetsStream)oCOctetsStream).Marshal(m_bUseItem);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_dwMasterID);
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_dwApprenticeID);
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_bUseItem);
		return os;
	}
};
