/// <summary>
/// Protocol type 275 carrying one queue type enum, which starts at EQT_INVALID and is reset to it.
/// The enum is serialized through the COctetsStream enum overload rather than the interface methods
/// used for plain numbers.
/// </summary>
public class PtcC2MReq_QueueCancel : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 275u;

	public EQueueType m_eQueueType;

	public PtcC2MReq_QueueCancel()
		: base(275u)
	{
		m_eQueueType = EQueueType.EQT_INVALID;
	}

	public override void Clear()
	{
		m_eQueueType = EQueueType.EQT_INVALID;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcC2MReq_QueueCancel();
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
		cOctetsStream.Marshal(m_eQueueType);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// The ref overload writes straight into the field, so a read overwrites the EQT_INVALID
		// default left by the constructor or Clear.
		cOctetsStream.UnMarshal(ref m_eQueueType);
		return os;
	}
}
