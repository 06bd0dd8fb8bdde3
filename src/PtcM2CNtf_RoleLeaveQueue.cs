/*
 * Defines message type 294, which reports that something left a queue. It carries the 32-bit queue
 * ID, an ELeaveQueueReason and the EQueueItemType of what left. The constructor and Clear default
 * these to zero, ELQR_QUEUE_SUCCESS and EQIT_ROLE, and both stream methods handle the three fields
 * in that order.
 */
using System;
using OBBENOR;
public class PtcM2CNtf_RoleLeaveQueue : CProtocol
{
    public const uint PROTOCOL_TYPE = 294;
    public UInt32 m_dwQueueID;
    public ELeaveQueueReason m_eLeaveQueueReason;
    public EQueueItemType m_eQueueItemType;
	public PtcM2CNtf_RoleLeaveQueue() : base(PROTOCOL_TYPE)
	{
        m_dwQueueID = 0;
        m_eLeaveQueueReason = ELeaveQueueReason.ELQR_QUEUE_SUCCESS;
        m_eQueueItemType = EQueueItemType.EQIT_ROLE;
	}

	public override void Clear()
	{
        m_dwQueueID = 0;
        m_eLeaveQueueReason = ELeaveQueueReason.ELQR_QUEUE_SUCCESS;
        m_eQueueItemType = EQueueItemType.EQIT_ROLE;
	}
    
	/// <summary>
	/// Returns a constant true. Of the types here that define Process, this is the only one that
	/// overrides IsCanCache.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_RoleLeaveQueue();
	}

	public override OBBENOR.CData Clone()  
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData pData = CreateData();
		os.Marshal(this);
		os.UnMarshal(pData);
		return pData;	
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{ 
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.Marshal(m_dwQueueID); }
		{ os_.Marshal(m_eLeaveQueueReason); }
		{ os_.Marshal(m_eQueueItemType); }
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.UnMarshal(ref m_dwQueueID); }
		{ os_.UnMarshal(ref m_eLeaveQueueReason); }
		{ os_.UnMarshal(ref m_eQueueItemType); }
		return os;
	}

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack,uint dwTcpLinkID)
	{
    }
}
