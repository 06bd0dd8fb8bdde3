/*
 * Receives a people count, merges it into the account's stored total, and then asks the notice
 * processor to refresh the growth-fund notice.
 */
using OBBENOR;
using GameCore;

//   更新成长基金人数|_uint32_|
public class PtcM2CNtf_UpdateFundNumber : CProtocol
{
    
    public const uint PROTOCOL_TYPE = 664;

	public uint 	m_dwPeopleCount; 	//更新成长基金人数
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public PtcM2CNtf_UpdateFundNumber():base(PROTOCOL_TYPE)
	{
		m_dwPeopleCount = 0;
	}

	public override void Clear()
	{
		m_dwPeopleCount = 0;
	} 	
	
	public override bool IsCanCache() 
	{
		return (true);		
	}	

	public override CData CreateData()
	{
		return new PtcM2CNtf_UpdateFundNumber();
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
		rkOs.Marshal(m_dwPeopleCount);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(ref m_dwPeopleCount);
		return os;
	}
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) //!< 协议处理函数
	{
		CCore pkCore = (CCore)pNetworkCallBack;
		
		// The stored total only moves upward. With 120 stored, a message of 100 leaves 120 and a
		// message of 150 sets 150, so an older or out-of-order count cannot lower it.
		if (pkCore.Account.m_dwTotalFundNumber < m_dwPeopleCount)
		{
			pkCore.Account.m_dwTotalFundNumber = m_dwPeopleCount;
		}
		
		// This runs whether or not the total changed, so the notice is refreshed on every message.
		pkCore.NoticeProcessor.UpdateGrowthFundNotice();
	}
	
}
