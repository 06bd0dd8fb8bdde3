/// <summary>
/// Protocol type 340 carrying a single 64-bit scene ID, which is the whole serialized payload. The
/// constructor and Clear zero it, and Clone copies it by marshalling into a fresh stream and
/// unmarshalling into a new instance.
/// </summary>
public class PtcM2CNtf_MatchedQueueCancel : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 340u;

	public ulong m_qwSceneID;

	/// <summary>
	/// The base constructor receives 340, the same value as PROTOCOL_TYPE, so the two must change
	/// together.
	/// </summary>
	public PtcM2CNtf_MatchedQueueCancel()
		: base(340u)
	{
		m_qwSceneID = 0uL;
	}

	public override void Clear()
	{
		m_qwSceneID = 0uL;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_MatchedQueueCancel();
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
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_qwSceneID);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_qwSceneID);
		return os;
	}

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
	}
}
