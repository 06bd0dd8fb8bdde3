/*
 * Holds the arguments of a queue cancel request: a 16-bit queue config ID and an EQueueType. These
 * match the first two fields of QueueApplyArg, without the item type, and default to zero and
 * EQT_INVALID.
 */
using System;
using OBBENOR;

public class QueueCancelArg : CData
{
    public UInt16 m_wQueueCfgID;
    public EQueueType m_eQueueType;
	public QueueCancelArg()
	{
        m_wQueueCfgID = 0;
        m_eQueueType = EQueueType.EQT_INVALID;
	}

	public override void Clear()
	{
        m_wQueueCfgID = 0;
        m_eQueueType = EQueueType.EQT_INVALID;
	}
    
	
	public override OBBENOR.CData CreateData()
	{
		return new QueueCancelArg();
	}

	/// <summary>
	/// Copies through a stream round trip, so the copy contains only the two marshalled fields.
	/// </summary>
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
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.UnMarshal(ref m_wQueueCfgID); }
		{ os_.UnMarshal(ref m_eQueueType); }
		return os;
	}
}
