/*
 * Defines message type 276, which carries a queue ID, a 64-bit scene ID, a cross-server flag, a
 * list of per-role queue data and a matched flag. Marshal and UnMarshal handle the five fields in
 * the same order, and the role list is read into the instance the constructor allocates. Process
 * acts only on queue IDs whose upper 16 bits equal 3; for those it passes the role list to the
 * guard object's group update.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;
public class PtcM2CReq_QueueEnterSceneConfirm : CProtocol
{
    public const uint PROTOCOL_TYPE = 276;
    public UInt32 m_dwQueueID;
    public UInt64 m_qwSceneID;
    public bool m_bIsCrossServer;
    public List<RoleQueueData> m_oVecRoleQueueData;
    public bool m_bMatchedRoleQueue;
	public PtcM2CReq_QueueEnterSceneConfirm() : base(PROTOCOL_TYPE)
	{
        m_dwQueueID = 0;
        m_qwSceneID = 0;
        m_bIsCrossServer = false;
        m_oVecRoleQueueData = new List<RoleQueueData>();
        m_bMatchedRoleQueue = false;
	}

	public override void Clear()
	{
        m_dwQueueID = 0;
        m_qwSceneID = 0;
        m_bIsCrossServer = false;
        m_oVecRoleQueueData.Clear();
        m_bMatchedRoleQueue = false;
	}
    
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CReq_QueueEnterSceneConfirm();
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
		{ os_.Marshal(m_qwSceneID); }
		{ os_.Marshal(m_bIsCrossServer); }
		{ os_.Marshal(m_oVecRoleQueueData); }
		{ os_.Marshal(m_bMatchedRoleQueue); }
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.UnMarshal(ref m_dwQueueID); }
		{ os_.UnMarshal(ref m_qwSceneID); }
		{ os_.UnMarshal(ref m_bIsCrossServer); }
		{ os_.UnMarshal(m_oVecRoleQueueData); }
		{ os_.UnMarshal(ref m_bMatchedRoleQueue); }
		return os;
	}

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack,uint dwTcpLinkID)
	{
        // Unlike the rank notifications, this method gets the core from the callback argument. The
        // cast throws if the callback is not a CCore.
        CCore cCore = (CCore)(pNetworkCallBack);
        // Shifting out the low 16 bits leaves only the high half to compare. For example,
        // 0x00030007 >> 16 gives 3 and takes the branch, while 0x00020007 gives 2 and is ignored.
        if ((m_dwQueueID >> 16) == 3)
        {
            cCore.GetGuard().UpdateMyGGroupInfoByQueueEnterSceneConfirm(m_oVecRoleQueueData);
        }
    }
}
