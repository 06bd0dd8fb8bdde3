/*
 * Decodes a LoginRes, and Process unpacks its result code, account info, start-server time and
 * login-server time into a single CCore.OnLoginAccount call, with true as the final argument.
 */
using OBBENOR;
using GameCore;

//   登录返回  |_LoginRes_  |
public class PtcR2CAck_Login : CProtocol
{
    
    public const uint PROTOCOL_TYPE = 320;

	public LoginRes 	m_oLoginRes; 	//登录返回    
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public PtcR2CAck_Login():base(PROTOCOL_TYPE)
	{
		// The LoginRes is created once and reused: Clear resets it in place, and UnMarshal decodes
		// into the same object.
		m_oLoginRes = new LoginRes();
	}

	public override void Clear()
	{
		m_oLoginRes.Clear();
	} 	
	

	public override CData CreateData()
	{
		return new PtcR2CAck_Login();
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
		rkOs.Marshal(m_oLoginRes);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(m_oLoginRes);
		return os;
	}
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) //!< 协议处理函数
	{
		CCore pkCore = (CCore)pNetworkCallBack;
		
		// All four values come from the one decoded LoginRes, so they are only valid once
		// UnMarshal has run.
		pkCore.OnLoginAccount(m_oLoginRes.m_eCliRetCode, m_oLoginRes.m_oAccountInfo, m_oLoginRes.m_dwStartServerTime, m_oLoginRes.m_dwLoginServerTime, true);
	}
	
}
