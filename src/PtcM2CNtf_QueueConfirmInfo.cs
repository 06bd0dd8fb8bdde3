/// <summary>
/// Protocol type 298 reporting confirmation progress for a queue: queue ID, scene ID, confirmed
/// role count and total role count. The four fields are written and read in that order, only the
/// scene ID is 64 bits wide, and the constructor and Clear zero all of them.
/// </summary>
public class PtcM2CNtf_QueueConfirmInfo : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 298u;

	public uint m_dwQueueID;

	public ulong m_qwSceneID;

	/// <summary>
	/// No check links this count to m_dwToTalRoleCount, so values such as 7 confirmed of 5 total
	/// are carried exactly as read.
	/// </summary>
	public uint m_dwConfirmRoleCount;

	public uint m_dwToTalRoleCount;

	public PtcM2CNtf_QueueConfirmInfo()
		: base(298u)
	{
		m_dwQueueID = 0u;
		m_qwSceneID = 0uL;
		m_dwConfirmRoleCount = 0u;
		m_dwToTalRoleCount = 0u;
	}

	public override void Clear()
	{
		m_dwQueueID = 0u;
		m_qwSceneID = 0uL;
		m_dwConfirmRoleCount = 0u;
		m_dwToTalRoleCount = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_QueueConfirmInfo();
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
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_dwQueueID);
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_qwSceneID);
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_dwConfirmRoleCount);
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_dwToTalRoleCount);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		// The two counts are adjacent uints, so swapping their read order would silently exchange
		// them.
		COctetsStream cOctetsStream = (COctetsStream)os;
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_dwQueueID);
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_qwSceneID);
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_dwConfirmRoleCount);
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_dwToTalRoleCount);
		return os;
	}

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
	}
}
