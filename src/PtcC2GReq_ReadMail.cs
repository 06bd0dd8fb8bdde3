/// <summary>
/// Protocol type 168 carrying a single mail ID, which is the only value written or read; Clone
/// duplicates it by marshalling into a fresh stream and unmarshalling into a new instance.
/// </summary>
public class PtcC2GReq_ReadMail : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 168u;

	public uint m_dwMailID;

	public PtcC2GReq_ReadMail()
		: base(168u)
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
		return new PtcC2GReq_ReadMail();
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
		// The cast throws InvalidCastException for any stream that is not a COctetsStream, before
		// anything is read.
		COctetsStream cOctetsStream = (COctetsStream)os;
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_dwMailID);
		return os;
	}
}
