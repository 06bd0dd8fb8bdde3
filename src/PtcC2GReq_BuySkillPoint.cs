/*
 * Protocol type 160 with no fields: Marshal and UnMarshal hand the stream back untouched, so this
 * class writes an empty body, and Clone yields a fresh blank instance.
 */
using OBBENOR;

public class PtcC2GReq_BuySkillPoint : CProtocol
{
    public const uint PROTOCOL_TYPE = 160u;
    public PtcC2GReq_BuySkillPoint() : base(PROTOCOL_TYPE)
	{
	}
	/// <summary>
	/// Nothing to reset, since the class holds no fields.
	/// </summary>
	public override void Clear()
	{
	}
	public override bool IsCanCache()
	{
		return true;
	}
    public override CData CreateData()
    {
        return new PtcC2GReq_BuySkillPoint();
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
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		return os;
	}
};
