/*
 * Decodes a TianTiInfo object, and Process stores it as the TianTiInfo of the account summary
 * info, replacing whatever was there.
 */
using OBBENOR;
using GameCore;

//   天梯信息改变 |_TianTiInfo_|
public class PtcM2XNtf_TianTiInfoChange : CProtocol
{
    
    public const uint PROTOCOL_TYPE = 626;

	public TianTiInfo 	m_oTianTiInfo; 	//天梯信息改变 
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public PtcM2XNtf_TianTiInfoChange():base(PROTOCOL_TYPE)
	{
		// The payload object is allocated once; Clear resets it in place and UnMarshal decodes
		// into it.
		m_oTianTiInfo = new TianTiInfo();
	}

	public override void Clear()
	{
		m_oTianTiInfo.Clear();
	} 	
	

	public override CData CreateData()
	{
		return new PtcM2XNtf_TianTiInfoChange();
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
		rkOs.Marshal(m_oTianTiInfo);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(m_oTianTiInfo);
		return os;
	}
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) //!< 协议处理函数
	{
		CCore pkCore = (CCore)pNetworkCallBack;
        // The path runs through Account, AccountInfo, m_oAccountSummary and m_oAccountSummaryInfo,
        // and any of them being null makes this line throw.
        pkCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_oTianTiInfo = m_oTianTiInfo;
	}
	
}
