/*
 * An empty message whose arrival alone sets m_bHasForeverCard on the account's charge info and
 * refreshes the month-card notice. Marshal and UnMarshal touch nothing, so Clone yields a blank
 * copy.
 */
using OBBENOR;
using GameCore;

//   长期月卡  |_null_|
public class PtcM2XNtf_ForeverCardInfo : CProtocol
{
    
    public const uint PROTOCOL_TYPE = 545;

////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public PtcM2XNtf_ForeverCardInfo():base(PROTOCOL_TYPE)
	{
	}

	public override void Clear()
	{
	} 	
	
	public override bool IsCanCache() 
	{
		return (true);		
	}	

	public override CData CreateData()
	{
		return new PtcM2XNtf_ForeverCardInfo();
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
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		return os;
	}
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) //!< 协议处理函数
	{
		CCore pkCore = (CCore)pNetworkCallBack;
		
		// Nothing on this path clears the flag, so a repeated message only reruns the notice
		// update.
		pkCore.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_bHasForeverCard = true;
		pkCore.NoticeProcessor.UpdateMonthCardNotice();
	}
	
}
