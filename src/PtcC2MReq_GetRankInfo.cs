/*
 * Defines message type 343, a request that carries an account ID and a map type, which default to
 * zero and EMT_HOME. The constructor and Clear set the same defaults, and Marshal and UnMarshal
 * share one field order. Clone copies the object by writing it to a fresh stream and reading that
 * into a new instance from CreateData.
 */
using System;
using OBBENOR;

public class PtcC2MReq_GetRankInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 343;
    public UInt64 m_qwAccountID;
    public EMapType m_eMapType;
	public PtcC2MReq_GetRankInfo() : base(PROTOCOL_TYPE)
	{
        m_qwAccountID = 0;
        m_eMapType = EMapType.EMT_HOME;
	}

	public override void Clear()
	{
        m_qwAccountID = 0;
        m_eMapType = EMapType.EMT_HOME;
	}
    
	/// <summary>
	/// Replaces CProtocol's IsCanCache answer with a constant true for every instance of this
	/// request.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcC2MReq_GetRankInfo();
	}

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
		{ os_.Marshal(m_qwAccountID); }
		{ os_.Marshal(m_eMapType); }
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.UnMarshal(ref m_qwAccountID); }
		{ os_.UnMarshal(ref m_eMapType); }
		return os;
	}
}
