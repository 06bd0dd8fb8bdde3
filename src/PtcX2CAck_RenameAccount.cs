/*
 * Carries the reply to a rename request: a name string followed by an ECliRetCode result. Process
 * acts only on failure, wrapping the name and result in a RenameAccountMessage that it posts to
 * the core's message dispatcher.
 */
using OBBENOR;
using GameCore;

//   玩家改名返回  |_string_|   ECliRetCode定义处理结果|_ECliRetCode_|
public class PtcX2CAck_RenameAccount : CProtocol
{
    
    public const uint PROTOCOL_TYPE = 489;

	public string 	m_strAccountName; 	//玩家改名返回  
	public ECliRetCode 	m_eResult; 	//ECliRetCode定义处理结果
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public PtcX2CAck_RenameAccount():base(PROTOCOL_TYPE)
	{
		// ECRC_SUCCESS is the default result, so a fresh or cleared instance reads as success.
		m_strAccountName = string.Empty;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		m_strAccountName = string.Empty;
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	} 	
	
	public override bool IsCanCache() 
	{
		return (true);		
	}	

	public override CData CreateData()
	{
		return new PtcX2CAck_RenameAccount();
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
		// The name is written before the result, and UnMarshal reads them back in that order.
		rkOs.Marshal(m_strAccountName);
		rkOs.Marshal(m_eResult);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(ref m_strAccountName);
		rkOs.UnMarshal(ref m_eResult);
		return os;
	}
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) //!< 协议处理函数
	{
		CCore pkCore = (CCore)pNetworkCallBack;
		
		// A success reply posts nothing here. ECRC_SUCCESS falls through, while any other code
		// produces a message carrying the name and that code.
		if (m_eResult != ECliRetCode.ECRC_SUCCESS)
		{
			RenameAccountMessage renameAccountMessage = new RenameAccountMessage(m_strAccountName, m_eResult);
			((CCore)pNetworkCallBack).MessageDispatcher.PostMessage(renameAccountMessage);
		}
	}
	
}
