/*
 * Carries two ushort counters: the purchases remaining and the purchases already made today. It
 * writes and reads them in that order. Process casts the callback to CCore and hands both values,
 * in the same order, to GetZhengBa().UpdateDayBuyTimes.
 */
using System.Runtime.InteropServices;
using GameCore;

public class PtcG2CNtf_UpdateZhengBaDayBuyTimes : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 359;
	
	public ushort m_wRemainTimes; //剩余购买次数
	public ushort m_wBuyCount; //今天已购买次数
	
	public PtcG2CNtf_UpdateZhengBaDayBuyTimes(): base(PROTOCOL_TYPE)
	{
		m_wRemainTimes = 0;
		m_wBuyCount = 0;
	}
	
	public override void Clear()
	{
		m_wRemainTimes = 0;
		m_wBuyCount = 0;
	}
	
	public override bool IsCanCache()
	{
		return true;
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcG2CNtf_UpdateZhengBaDayBuyTimes();
	}
	
	public override OBBENOR.CData Clone()
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	
	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.Marshal(m_wRemainTimes);
		OctetStream.Marshal(m_wBuyCount);
		
		return os;
	}
	
	/// <summary>
	/// The reads must follow Marshal's order. Reading the two ushorts the other way round would
	/// swap the remaining count and the bought count without any error.
	/// </summary>
	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.UnMarshal(ref m_wRemainTimes);
		OctetStream.UnMarshal(ref m_wBuyCount);
	
		return os;
	}
	
	/// <summary>
	/// The cast assumes the network callback is a CCore. Any other implementation throws
	/// InvalidCastException before the update runs.
	/// </summary>
	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{	
		CCore guicontroller = (CCore) pNetworkCallBack;
		guicontroller.GetZhengBa().UpdateDayBuyTimes(m_wRemainTimes, m_wBuyCount);
	}
}
