/*
 * Defines protocol message 753, which has no fields, so Marshal and UnMarshal move no bytes and
 * Clone returns a new empty instance.
 */
using OBBENOR;
using GameCore;

public class PtcC2GReq_ZhengBaSaoDang : CProtocol
{
	/// <summary>
	/// Same number as the one passed to the base constructor; keep the two in step.
	/// </summary>
	public const uint PROTOCOL_TYPE = 753;


	public PtcC2GReq_ZhengBaSaoDang() : base(753)
	{
	}

	public override void Clear()
	{

	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_ZhengBaSaoDang();
	}

	public override CData Clone()
	{
		COctetsStream o = new COctetsStream();
		CData ret = CreateData();
		o.Marshal(this);
		o.UnMarshal(ret);
		return ret;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		return os;
	}

}
