/*
 * Decodes a LogoutInfo and passes it unchanged to CCore.OnLogout. Marshal and UnMarshal handle
 * only that one nested object, and Clone copies it through a temporary stream.
 */
using OBBENOR;
using GameCore;

//   登出通知返回    |_LogoutInfo_|
public class PtcR2CNtf_Logout : CProtocol
{
    
    public const uint PROTOCOL_TYPE = 115;

	public LogoutInfo 	m_oLogoutInfo; 	//登出通知返回        
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public PtcR2CNtf_Logout():base(PROTOCOL_TYPE)
	{
		// Allocated once here; Clear and UnMarshal both work on this same instance rather than
		// replacing it.
		m_oLogoutInfo = new LogoutInfo();
	}

	public override void Clear()
	{
		m_oLogoutInfo.Clear();
	} 	
	

	public override CData CreateData()
	{
		return new PtcR2CNtf_Logout();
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
		rkOs.Marshal(m_oLogoutInfo);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(m_oLogoutInfo);
		return os;
	}
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) //!< 协议处理函数
	{
		// Process needs the callback to be a CCore, since the cast throws InvalidCastException for
		// any other INetworkCallBack.
		CCore pkCore = (CCore)pNetworkCallBack;
		
		pkCore.OnLogout(m_oLogoutInfo);
	}
	
}
