/*
 * Carries two unsigned values, written as m_dwTianTiNian and then m_dwTianTiSeason. Process
 * forwards both, in that same order, to TianTiProcessor.UpdateTianTiSeason on the core. Clone
 * copies by encoding into a temporary stream and decoding into a new instance.
 */
using OBBENOR;
using GameCore;

//   更新天梯年份   |_uint32_|   更新天梯赛季    |_uint32_|
public class PtcM2CNtf_UpdateTianTiSeason : CProtocol
{
    
    public const uint PROTOCOL_TYPE = 613;

	public uint 	m_dwTianTiNian; 	//更新天梯年份   
	public uint 	m_dwTianTiSeason; 	//更新天梯赛季    
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public PtcM2CNtf_UpdateTianTiSeason():base(PROTOCOL_TYPE)
	{
		// Both fields start at zero and Clear returns them to zero, so a reused instance carries
		// no leftover values before UnMarshal.
		m_dwTianTiNian = 0;
		m_dwTianTiSeason = 0;
	}

	public override void Clear()
	{
		m_dwTianTiNian = 0;
		m_dwTianTiSeason = 0;
	} 	
	
	public override bool IsCanCache() 
	{
		return (true);		
	}	

	public override CData CreateData()
	{
		return new PtcM2CNtf_UpdateTianTiSeason();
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
		rkOs.Marshal(m_dwTianTiNian);
		rkOs.Marshal(m_dwTianTiSeason);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(ref m_dwTianTiNian);
		rkOs.UnMarshal(ref m_dwTianTiSeason);
		return os;
	}
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID) //!< 协议处理函数
	{
		CCore pkCore = (CCore)pNetworkCallBack;
        // Requires TianTiProcessor to be set on the core, since the call dereferences it directly.
        pkCore.TianTiProcessor.UpdateTianTiSeason(m_dwTianTiNian, m_dwTianTiSeason);
	}
	
}
