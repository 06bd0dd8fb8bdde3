/*
 * Carries a single message string as its payload; Marshal and UnMarshal each handle that one
 * string. Clone copies it by encoding into a temporary stream and decoding into a new instance
 * from CreateData.
 */
using OBBENOR;
using GameCore;

//   调试模式下,全局错误报告现象通知！  |_string_|
public class PtcX2CNtf_DebugErrorMessage : CProtocol
{
    
    public const uint PROTOCOL_TYPE = 822;

	public string 	m_strMessage; 	//调试模式下,全局错误报告现象通知！  
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public PtcX2CNtf_DebugErrorMessage():base(PROTOCOL_TYPE)
	{
		// The text starts empty rather than null and Clear restores that, so encoding a fresh or
		// cleared instance writes an empty string.
		m_strMessage = string.Empty;
	}

	public override void Clear()
	{
		m_strMessage = string.Empty;
	} 	
	
	public override bool IsCanCache() 
	{
		return (true);		
	}	

	public override CData CreateData()
	{
		return new PtcX2CNtf_DebugErrorMessage();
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
		rkOs.Marshal(m_strMessage);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(ref m_strMessage);
		return os;
	}
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) //!< 协议处理函数
	{
	}
	
}
