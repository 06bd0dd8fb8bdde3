/*
 * Holds the outcome of a queue cancel as a single ECliRetCode. The code starts at ECRC_SUCCESS and
 * Clear resets it there, so an instance that nothing has been read into reports success.
 */
using OBBENOR;

public class QueueCancelRes : CData
{
    public ECliRetCode m_eErrorCode;
	public QueueCancelRes()
	{
		m_eErrorCode = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		m_eErrorCode = ECliRetCode.ECRC_SUCCESS;
	}
    
	
	public override OBBENOR.CData CreateData()
	{
		return new QueueCancelRes();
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
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.UnMarshal(ref m_eErrorCode); }
		return os;
	}
}
