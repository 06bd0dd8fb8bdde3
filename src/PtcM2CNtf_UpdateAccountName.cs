/*
 * Decodes a single account name string, and Process hands it to Rename on the CAccount returned by
 * CCore.GetAccount. The name is the only field on the wire, so Marshal and UnMarshal each touch
 * just one string.
 */
using OBBENOR;
using GameCore;

//   |_string_|
public class PtcM2CNtf_UpdateAccountName : CProtocol
{
    
    public const uint PROTOCOL_TYPE = 191;

	public string 	m_strAccountName;
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public PtcM2CNtf_UpdateAccountName():base(PROTOCOL_TYPE)
	{
		m_strAccountName = string.Empty;
	}

	public override void Clear()
	{
		m_strAccountName = string.Empty;
	} 	
	
	public override bool IsCanCache() 
	{
		return (true);		
	}	

	public override CData CreateData()
	{
		return new PtcM2CNtf_UpdateAccountName();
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
		rkOs.Marshal(m_strAccountName);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(ref m_strAccountName);
		return os;
	}
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) //!< 协议处理函数
	{
		// GetAccount must return an account here, because a null result would make the Rename call
		// throw; the message is only meaningful once an account exists on the core.
		CAccount pkAccount = ((CCore)pNetworkCallBack).GetAccount();
		pkAccount.Rename(m_strAccountName);
	}
	
}
