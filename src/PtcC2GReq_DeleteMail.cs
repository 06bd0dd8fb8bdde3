/// <summary>
/// A protocol message of type 170 that carries one mail ID, which is the only value it serializes;
/// Clone copies it by marshalling into a fresh stream and unmarshalling into a new instance.
/// </summary>
public class PtcC2GReq_DeleteMail : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 170u;

	public uint m_dwMailID;

	/// <summary>
	/// The literal 170 passed to the base repeats PROTOCOL_TYPE, so the two must be changed
	/// together.
	/// </summary>
	public PtcC2GReq_DeleteMail()
		: base(170u)
	{
		m_dwMailID = 0u;
	}

	public override void Clear()
	{
		m_dwMailID = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcC2GReq_DeleteMail();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		OBBENOR.CData cData = CreateData();
		cOctetsStream.Marshal((OBBENOR.CData)this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_dwMailID);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_dwMailID);
		return os;
	}
}
