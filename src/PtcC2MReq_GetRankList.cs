/*
 * Defines message type 175, whose entire body is one ERankType. The constructor and Clear both set
 * it to ERT_RANK_NONE, so a reused instance does not keep the previous value.
 */
using OBBENOR;
public class PtcC2MReq_GetRankList : CProtocol
{
    public const uint PROTOCOL_TYPE = 175;
    public ERankType m_eRankType;
	public PtcC2MReq_GetRankList() : base(PROTOCOL_TYPE)
	{
		m_eRankType = ERankType.ERT_RANK_NONE;
	}

	public override void Clear()
	{
		m_eRankType = ERankType.ERT_RANK_NONE;
	}
    
	public override bool IsCanCache()
	{
		return true;
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcC2MReq_GetRankList();
	}

	/// <summary>
	/// Copies through a serialize-then-deserialize round trip, so only the fields Marshal writes
	/// reach the copy.
	/// </summary>
	public override OBBENOR.CData Clone()  
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData pData = CreateData();
		os.Marshal(this);
		os.UnMarshal(pData);
		return pData;	
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{ 
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.Marshal(m_eRankType); }
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.UnMarshal(ref m_eRankType); }
		return os;
	}
}
