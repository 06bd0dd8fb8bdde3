/*
 * Carries a queue notification made of a flag and a position. Both are decoded from a
 * COctetsStream in the order they were written, and Process writes them to the info log through
 * the CLogProcessor singleton. Clone marshals into a temporary stream and unmarshals into a fresh
 * instance from CreateData, so it depends on Marshal and UnMarshal keeping the same field order.
 */
using OBBENOR;
using GameCore;

//   是否排队|_bool_|   排队顺位|_uint32_|m≤32
public class PtcM2CNtf_QueueOrder : CProtocol
{
    
    /// <summary>
    /// Type code handed to the CProtocol base constructor to identify this protocol.
    /// </summary>
    public const uint PROTOCOL_TYPE = 461;

	public bool 	m_bFull; 	//是否排队
	public uint 	m_dwQueueOrder; 	//排队顺位
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public PtcM2CNtf_QueueOrder():base(PROTOCOL_TYPE)
	{
		m_bFull = false;
		m_dwQueueOrder = 0;
	}

	public override void Clear()
	{
		m_bFull = false;
		m_dwQueueOrder = 0;
	} 	
	
	public override bool IsCanCache() 
	{
		return (true);		
	}	

	public override CData CreateData()
	{
		return new PtcM2CNtf_QueueOrder();
	}
	
	public override CData Clone()
	{
		COctetsStream ocTempSteram = new COctetsStream();
			ocTempSteram.Marshal(this);
		CData roRes = CreateData();
		ocTempSteram.UnMarshal(roRes);
		return roRes;
	}		

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		// The flag goes first, then the position, and UnMarshal reads them back in that order;
		// reordering only one side would misread both fields.
		rkOs.Marshal(m_bFull);
		rkOs.Marshal(m_dwQueueOrder);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(ref m_bFull);
		rkOs.UnMarshal(ref m_dwQueueOrder);
		return os;
	}
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) //!< 协议处理函数
	{
		CCore pkCore = (CCore)pNetworkCallBack;
		//PtcM2CNtf_QueueOrder 是否排队：m_bFull, 排队顺位：m_dwQueueOrder
		CLogProcessor.Instance().LOG_INF("PtcM2CNtf_QueueOrder, Full:{0}, QueueOrder:{1}", m_bFull, m_dwQueueOrder);
	}
	
}
