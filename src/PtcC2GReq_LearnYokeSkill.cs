/*
 * Sends two uint hero ids as protocol type 715, m_dwHeroID first and m_dwYokeHeroID second;
 * Marshal and UnMarshal use that same order, and Clone copies by round-tripping through a fresh
 * stream.
 */
using OBBENOR;

public class PtcC2GReq_LearnYokeSkill : CProtocol
{
    public const uint PROTOCOL_TYPE = 715u;
    public uint m_dwHeroID;
    public uint m_dwYokeHeroID;
    public PtcC2GReq_LearnYokeSkill() : base(PROTOCOL_TYPE)
	{
        m_dwHeroID = 0u;
        m_dwYokeHeroID = 0u;
	}
	public override void Clear()
	{
        m_dwHeroID = 0u;
        m_dwYokeHeroID = 0u;
	}
	public override bool IsCanCache()
	{
		return true;
	}
    public override CData CreateData()
    {
        return new PtcC2GReq_LearnYokeSkill();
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
        ((IOctetsStream)oCOctetsStream).Marshal(m_dwHeroID);
        ((IOctetsStream)oCOctetsStream).Marshal(m_dwYokeHeroID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_dwHeroID);
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_dwYokeHeroID);
		return os;
	}
};
