/*
 * Holds the arguments of a queue application: a 16-bit queue config ID, an EQueueType and an
 * EQueueItemType, which default to zero, EQT_INVALID and EQIT_ROLE. Clear restores exactly the
 * constructor's defaults, and both stream methods use one field order.
 */
using System;
using OBBENOR;
public class QueueApplyArg : CData
{
    public UInt16 m_wQueueCfgID;
    public EQueueType m_eQueueType;
    public EQueueItemType m_eQueueItemType;
	public QueueApplyArg()
	{
        m_wQueueCfgID = 0;
        m_eQueueType = EQueueType.EQT_INVALID;
        m_eQueueItemType = EQueueItemType.EQIT_ROLE;
	}

	public override void Clear()
	{
        m_wQueueCfgID = 0;
        m_eQueueType = EQueueType.EQT_INVALID;
        m_eQueueItemType = EQueueItemType.EQIT_ROLE;
	}
    
	
	public override OBBENOR.CData CreateData()
	{
		return new QueueApplyArg();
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
		{ os_.Marshal(m_wQueueCfgID); }
		{ os_.Marshal(m_eQueueType); }
		{ os_.Marshal(m_eQueueItemType); }
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.UnMarshal(ref m_wQueueCfgID); }
		{ os_.UnMarshal(ref m_eQueueType); }
		{ os_.UnMarshal(ref m_eQueueItemType); }
		return os;
	}
}
