/*
 * Carries an ECliRetCode and a message string, written in that order. Process wraps both in a
 * PrintErrCodeMessage and posts it to the message dispatcher of the core reached through
 * CSingletonCore.
 */
using OBBENOR;
using GameCore;

//   ECliRetCode定义错误码|_ECliRetCode_|   错误消息|_string_|
public class PtcX2CNtf_ErrorMessage : CProtocol
{
    
    public const uint PROTOCOL_TYPE = 267;

	public ECliRetCode 	m_eErrorNo; 	//ECliRetCode定义错误码
	public string 	m_strErrorMessage; 	//错误消息
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public PtcX2CNtf_ErrorMessage():base(PROTOCOL_TYPE)
	{
		// The default code is ECRC_SUCCESS with empty text, and Clear returns the fields to these
		// values.
		m_eErrorNo = ECliRetCode.ECRC_SUCCESS;
		m_strErrorMessage = string.Empty;
	}

	public override void Clear()
	{
		m_eErrorNo = ECliRetCode.ECRC_SUCCESS;
		m_strErrorMessage = string.Empty;
	} 	
	
	public override bool IsCanCache() 
	{
		return (true);		
	}	

	public override CData CreateData()
	{
		return new PtcX2CNtf_ErrorMessage();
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
		rkOs.Marshal(m_eErrorNo);
		rkOs.Marshal(m_strErrorMessage);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(ref m_eErrorNo);
		rkOs.UnMarshal(ref m_strErrorMessage);
		return os;
	}
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) //!< 协议处理函数
	{
		// Unlike the other handlers here, this one ignores the pNetworkCallBack argument and
		// reaches the core through the CSingletonCore singleton, so it needs no cast of the
		// callback.
		var message = new PrintErrCodeMessage(m_eErrorNo, m_strErrorMessage);
		CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(message);
	}
	
}
