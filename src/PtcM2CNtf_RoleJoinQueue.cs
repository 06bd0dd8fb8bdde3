/// <summary>
/// Protocol type 292 announcing a role's entry into a queue: the applying role's ID, the queue ID,
/// and three enums for item type, join reason and apply reason. Numbers go through the
/// IOctetsStream interface and enums through COctetsStream's own overloads, all in declaration
/// order.
/// </summary>
public class PtcM2CNtf_RoleJoinQueue : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 292u;

	public ulong m_qwApplyRoleID;

	public uint m_dwQueueID;

	public EQueueItemType m_eQueueItemType;

	public EJoinQueueReason m_eJoinQueueReason;

	public EApplyQueueReason m_eApplyQueueReason;

	public PtcM2CNtf_RoleJoinQueue()
		: base(292u)
	{
		// The defaults are role 0, queue 0, EQIT_ROLE, EJQR_LEADER_APPLY and EAQR_FIRST. Clear
		// sets identical values, so a cleared instance equals a fresh one, and both places need
		// editing together.
		m_qwApplyRoleID = 0uL;
		m_dwQueueID = 0u;
		m_eQueueItemType = EQueueItemType.EQIT_ROLE;
		m_eJoinQueueReason = EJoinQueueReason.EJQR_LEADER_APPLY;
		m_eApplyQueueReason = EApplyQueueReason.EAQR_FIRST;
	}

	public override void Clear()
	{
		m_qwApplyRoleID = 0uL;
		m_dwQueueID = 0u;
		m_eQueueItemType = EQueueItemType.EQIT_ROLE;
		m_eJoinQueueReason = EJoinQueueReason.EJQR_LEADER_APPLY;
		m_eApplyQueueReason = EApplyQueueReason.EAQR_FIRST;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_RoleJoinQueue();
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
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_qwApplyRoleID);
		((OBBENOR.IOctetsStream)cOctetsStream).Marshal(m_dwQueueID);
		cOctetsStream.Marshal(m_eQueueItemType);
		cOctetsStream.Marshal(m_eJoinQueueReason);
		cOctetsStream.Marshal(m_eApplyQueueReason);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_qwApplyRoleID);
		((OBBENOR.IOctetsStream)cOctetsStream).UnMarshal(ref m_dwQueueID);
		// The three enums are read in the order Marshal writes them; reordering only one side
		// would, for example, hand the join reason's value to the item type field.
		cOctetsStream.UnMarshal(ref m_eQueueItemType);
		cOctetsStream.UnMarshal(ref m_eJoinQueueReason);
		cOctetsStream.UnMarshal(ref m_eApplyQueueReason);
		return os;
	}

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
	}
}
