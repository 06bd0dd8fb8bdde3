/*
 * Holds the result of a queue application: an ECliRetCode and a 32-bit estimated wait time, which
 * start as ECRC_SUCCESS and zero. A fresh or cleared instance therefore reads as success until
 * UnMarshal overwrites both fields from the stream.
 */
using System;
using OBBENOR;

public class QueueApplyRes : CData
{
    public ECliRetCode m_eErrorCode;
    public UInt32 m_dwEstimatedWaitTime;
	public QueueApplyRes()
	{
		m_eErrorCode = ECliRetCode.ECRC_SUCCESS;
        m_dwEstimatedWaitTime = 0;
	}

	public override void Clear()
	{
		m_eErrorCode = ECliRetCode.ECRC_SUCCESS;
        m_dwEstimatedWaitTime = 0;
	}
    
	
	public override OBBENOR.CData CreateData()
	{
		return new QueueApplyRes();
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
		{ os_.Marshal(m_eErrorCode); }
		{ os_.Marshal(m_dwEstimatedWaitTime); }
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.UnMarshal(ref m_eErrorCode); }
		{ os_.UnMarshal(ref m_dwEstimatedWaitTime); }
		return os;
	}
}
