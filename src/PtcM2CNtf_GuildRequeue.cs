/*
 * Protocol type 341 carrying a queue ID and a result code, which the constructor and Clear reset
 * to 0 and ECRC_SUCCESS. It serializes the ID through the interface method and the code through
 * the COctetsStream enum overload, and its Process override takes no action.
 */
using GameCore;

public class PtcM2CNtf_GuildRequeue : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 341u;

	public uint m_dwQueueID;

	public ECliRetCode m_eResult;

	public PtcM2CNtf_GuildRequeue()
		: base(341u)
	{
		m_dwQueueID = 0u;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		m_dwQueueID = 0u;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_GuildRequeue();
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
		cOctetsStream.Marshal(m_eResult);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_dwQueueID);
		// The result code is read after the queue ID, the same order in which Marshal writes them.
		cOctetsStream.UnMarshal(ref m_eResult);
		return os;
	}

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
	}
}
