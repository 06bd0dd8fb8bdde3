/*
 * Receives one ChargeLog record and appends it to the charge-log list inside the account summary's
 * charge info. It then has the notice processor update the accumulative-recharge notice.
 */
using OBBENOR;
using GameCore;

//   充值回调  |_ChargeLog_|
public class PtcM2XNtf_ChargeLog : CProtocol
{
    
    public const uint PROTOCOL_TYPE = 431;

	public ChargeLog 	m_oChargeLog; 	//充值回调  
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public PtcM2XNtf_ChargeLog():base(PROTOCOL_TYPE)
	{
		// The record object is created once here; Clear and UnMarshal both work on this same
		// instance.
		m_oChargeLog = new ChargeLog();
	}

	public override void Clear()
	{
		m_oChargeLog.Clear();
	} 	
	

	public override CData CreateData()
	{
		return new PtcM2XNtf_ChargeLog();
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
		rkOs.Marshal(m_oChargeLog);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(m_oChargeLog);
		return os;
	}
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) //!< 协议处理函数
	{
		CCore pkCore = (CCore)pNetworkCallBack;
		
		// Each message adds one entry, and nothing checks for an equal entry already in the list,
		// so a repeated message leaves a duplicate.
		pkCore.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_oVecChargeLog.Add(m_oChargeLog);
		pkCore.NoticeProcessor.UpdateAccumulativeRechargeNotice();
	}
	
}
