/*
 * Carries one AccountInfo object, marshalled as a nested CData, and Process passes it to
 * CCore.OnSyncAccountInfo. Unlike most protocols beside it, it does not override IsCanCache, so it
 * keeps the base class behaviour.
 */
using OBBENOR;
using GameCore;

//   同步账户信息|_AccountInfo_|
public class PtcM2CNtf_SyncAccountInfo : CProtocol
{
    
    public const uint PROTOCOL_TYPE = 507;

	public AccountInfo 	m_oAccountInfo; 	//同步账户信息
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public PtcM2CNtf_SyncAccountInfo():base(PROTOCOL_TYPE)
	{
		// The object is created once here and then reused: Clear resets it in place, and UnMarshal
		// decodes into this existing instance instead of assigning a new one.
		m_oAccountInfo = new AccountInfo();
	}

	public override void Clear()
	{
		m_oAccountInfo.Clear();
	} 	
	

	public override CData CreateData()
	{
		return new PtcM2CNtf_SyncAccountInfo();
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
		rkOs.Marshal(m_oAccountInfo);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(m_oAccountInfo);
		return os;
	}
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) //!< 协议处理函数
	{
		CCore pkCore = (CCore)pNetworkCallBack;
        pkCore.OnSyncAccountInfo( m_oAccountInfo );
	}
	
}
