/*
 * Carries one uint hero id as protocol type 729; Marshal writes it, UnMarshal reads it back, and
 * Clone makes a copy by passing the object through a fresh COctetsStream.
 */
using OBBENOR;

public class PtcC2GReq_LevelupSuit : CProtocol
{
    public const uint PROTOCOL_TYPE = 729u;
    public uint m_dwHeroID;     // 升级强化装备的英雄ID
    public PtcC2GReq_LevelupSuit() : base(PROTOCOL_TYPE)
	{
        m_dwHeroID = 0u;
	}
	public override void Clear()
	{
        m_dwHeroID = 0u;
	}
	public override bool IsCanCache()
	{
		return true;
	}
    public override CData CreateData()
    {
        return new PtcC2GReq_LevelupSuit();
    }
	public override CData Clone()
	{
		COctetsStream oCOctetsStream = new COctetsStream();
		CData kCData = CreateData();
		// Clone depends on Marshal and UnMarshal agreeing; a field written by one but not read by
		// the other would leave the copy wrong.
		oCOctetsStream.Marshal((CData)this);
		oCOctetsStream.UnMarshal(kCData);
		return kCData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
        ((IOctetsStream)oCOctetsStream).Marshal(m_dwHeroID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_dwHeroID);
		return os;
	}
};
