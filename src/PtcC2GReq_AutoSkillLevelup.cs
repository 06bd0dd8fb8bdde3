/*
 * Serializes one uint template id as protocol type 602 and has no Process override; Clone copies
 * the object by writing it to a fresh stream and reading that back into a new instance.
 */
using OBBENOR;

public class PtcC2GReq_AutoSkillLevelup : CProtocol
{
    public const uint PROTOCOL_TYPE = 602u;
    public uint m_dwTemplateID;       // 英雄id
    public PtcC2GReq_AutoSkillLevelup() : base(PROTOCOL_TYPE)
	{
        m_dwTemplateID = 0u;
	}
	public override void Clear()
	{
        m_dwTemplateID = 0u;
	}
	public override bool IsCanCache()
	{
		return true;
	}
    public override CData CreateData()
    {
        return new PtcC2GReq_AutoSkillLevelup();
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
		// The cast throws InvalidCastException if os is any other IOctetsStream implementation, so
		// callers must pass a COctetsStream.
		COctetsStream oCOctetsStream = (COctetsStream)os;
        ((IOctetsStream)oCOctetsStream).Marshal(m_dwTemplateID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_dwTemplateID);
		return os;
	}
};
