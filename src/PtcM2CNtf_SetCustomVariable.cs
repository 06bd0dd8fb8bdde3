/*
 * Holds a key string and a value string; Marshal writes the key and then the value, and UnMarshal
 * reads them back in that order. Clone round-trips through a temporary COctetsStream into a new
 * instance from CreateData. Process requires the callback to be a CCore, since the cast throws for
 * any other INetworkCallBack.
 */
using OBBENOR;
using GameCore;

//   变量键值|_string_|   变量类容|_string_|
public class PtcM2CNtf_SetCustomVariable : CProtocol
{
    
    public const uint PROTOCOL_TYPE = 573;

	public string 	m_strKey; 	//变量键值
	public string 	m_strValue; 	//变量类容
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public PtcM2CNtf_SetCustomVariable():base(PROTOCOL_TYPE)
	{
		// Both strings start as empty rather than null, and Clear restores that, so Marshal is
		// never handed a null from a fresh or cleared instance.
		m_strKey = string.Empty;
		m_strValue = string.Empty;
	}

	public override void Clear()
	{
		m_strKey = string.Empty;
		m_strValue = string.Empty;
	} 	
	
	public override bool IsCanCache() 
	{
		return (true);		
	}	

	public override CData CreateData()
	{
		return new PtcM2CNtf_SetCustomVariable();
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
		rkOs.Marshal(m_strKey);
		rkOs.Marshal(m_strValue);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(ref m_strKey);
		rkOs.UnMarshal(ref m_strValue);
		return os;
	}
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) //!< 协议处理函数
	{
		CCore pkCore = (CCore)pNetworkCallBack;
		//PtcM2CNtf_SetCustomVariable 变量键值：m_strKey, 变量类容：m_strValue
	}
	
}
