/*
 * Carries a month-card end time as a uint, copies it into the account's charge info on Process,
 * and then refreshes the month-card notice. Marshal and UnMarshal each handle that one field, and
 * Clone copies it through a temporary stream.
 */
using OBBENOR;
using GameCore;

//   推送月卡信息  |_uint64_|
public class PtcM2XNtf_MonthCardInfo : CProtocol
{
    
    public const uint PROTOCOL_TYPE = 542;

	public uint 	m_dwMonthCardEndTime; 	//推送月卡信息  
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public PtcM2XNtf_MonthCardInfo():base(PROTOCOL_TYPE)
	{
		m_dwMonthCardEndTime = 0;
	}

	public override void Clear()
	{
		m_dwMonthCardEndTime = 0;
	} 	
	
	public override bool IsCanCache() 
	{
		return (true);		
	}	

	public override CData CreateData()
	{
		return new PtcM2XNtf_MonthCardInfo();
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
		rkOs.Marshal(m_dwMonthCardEndTime);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(ref m_dwMonthCardEndTime);
		return os;
	}
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) //!< 协议处理函数
	{
		CCore pkCore = (CCore)pNetworkCallBack;
		
		// The received value overwrites the stored end time outright, so a smaller value sent
		// later replaces a larger one. This differs from the fund count, which only grows.
		pkCore.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_dwMonthCardEndTime = m_dwMonthCardEndTime;
		pkCore.NoticeProcessor.UpdateMonthCardNotice();
	}
	
}
