/*
 * A plain CData record of one uint and three doubles, with no protocol type and no Process, so it
 * travels as data rather than as a message of its own. Marshal writes the fields in declaration
 * order and UnMarshal reads them back in that order; Clone copies through a temporary stream.
 */
using OBBENOR;
using GameCore;

//    |_uint32_|   |_double_|   |_double_|   |_double_|
public class RankSeasonCfg : CData
{
    
    public uint 	m_dwRankGameSeq;
    public double 	m_dLowLimitRate;
    public double 	m_dUpLimitRate;
    public double 	m_dWinAddSoreRate;
	
////////////////////////////////////////////////////////////
///////////////////////  成员函数  //////////////////////////
////////////////////////////////////////////////////////////
	public RankSeasonCfg()
	{
		m_dwRankGameSeq = 0;
		m_dLowLimitRate = 0;
		m_dUpLimitRate = 0;
		m_dWinAddSoreRate = 0;
	}

	public override void Clear()
	{
		m_dwRankGameSeq = 0;
		m_dLowLimitRate = 0;
		m_dUpLimitRate = 0;
		m_dWinAddSoreRate = 0;
	} 	
	
	public override CData CreateData()
	{
		return new RankSeasonCfg();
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
		// The uint comes first, then the three doubles. Because the reads mirror this order
		// exactly, changing the order on only one side would shift every later value.
		rkOs.Marshal(m_dwRankGameSeq);
		rkOs.Marshal(m_dLowLimitRate);
		rkOs.Marshal(m_dUpLimitRate);
		rkOs.Marshal(m_dWinAddSoreRate);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream rkOs = (COctetsStream)os;
		rkOs.UnMarshal(ref m_dwRankGameSeq);
		rkOs.UnMarshal(ref m_dLowLimitRate);
		rkOs.UnMarshal(ref m_dUpLimitRate);
		rkOs.UnMarshal(ref m_dWinAddSoreRate);
		return os;
	}	
}
