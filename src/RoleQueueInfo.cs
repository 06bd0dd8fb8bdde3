/*
 * Records one queue application: a 32-bit queue ID, the applying role's 64-bit ID, a 32-bit apply
 * time and a local flag, all zero or false by default. The constructor and Clear set the same
 * values, and the four fields are written and read in the same order.
 */
using System;
using OBBENOR;
public class RoleQueueInfo : CData
{
    public UInt32 m_dwQueueID;
    public UInt64 m_qwApplyRoleID;
    public UInt32 m_dwApplyTime;
    public bool m_bIsLocal;
	public RoleQueueInfo()
	{
        m_dwQueueID = 0;
        m_qwApplyRoleID = 0;
        m_dwApplyTime = 0;
        m_bIsLocal = false;
	}

	public override void Clear()
	{
        m_dwQueueID = 0;
        m_qwApplyRoleID = 0;
        m_dwApplyTime = 0;
        m_bIsLocal = false;
	}
    
	
	public override OBBENOR.CData CreateData()
	{
		return new RoleQueueInfo();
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
		{ os_.Marshal(m_qwApplyRoleID); }
		{ os_.Marshal(m_dwApplyTime); }
		{ os_.Marshal(m_bIsLocal); }
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.UnMarshal(ref m_dwQueueID); }
		{ os_.UnMarshal(ref m_qwApplyRoleID); }
		{ os_.UnMarshal(ref m_dwApplyTime); }
		{ os_.UnMarshal(ref m_bIsLocal); }
		return os;
	}
}
