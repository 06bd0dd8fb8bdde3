/*
 * Defines protocol message 352, whose only payload is one unsigned damage value. Clone copies it
 * by marshalling this object into a new stream and unmarshalling that stream into a fresh instance
 * from CreateData.
 */
using OBBENOR;
using GameCore;

public class PtcC2GReq_FinishZhengBa : CProtocol
{
	public const uint PROTOCOL_TYPE = 352;

	public uint m_dwDamageValue;


	public PtcC2GReq_FinishZhengBa() : base(352)
	{
		m_dwDamageValue = (uint)0;
	}

	public override void Clear()
	{
		m_dwDamageValue = (uint)0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_FinishZhengBa();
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

		// Must stay in the same order as UnMarshal, since the stream is read back in the order
		// written.
		os.Marshal(this.m_dwDamageValue); // 用  unsigned 类型
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;

		os.UnMarshal(ref this.m_dwDamageValue); // 用 unsigned 类型
		return os;
	}

}
