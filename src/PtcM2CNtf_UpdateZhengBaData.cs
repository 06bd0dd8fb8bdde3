/*
 * Carries two uint totals: the day's cumulative damage and the day's highest damage, serialized in
 * that order. Process casts the callback to CCore and passes both, in that order, to
 * GetZhengBa().UpdateZhengBaData. Construction and Clear set both values to zero.
 */
using System.Runtime.InteropServices;
using GameCore;

public class PtcM2CNtf_UpdateZhengBaData : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 356;
	
	public uint m_dwDayAllDamage; //当日累计伤害
	public uint m_dwDayMaxDamage; //当日最高伤害
	
	public PtcM2CNtf_UpdateZhengBaData(): base(PROTOCOL_TYPE)
	{
		m_dwDayAllDamage = 0;
		m_dwDayMaxDamage = 0;
	}
	
	public override void Clear()
	{
		m_dwDayAllDamage = 0;
		m_dwDayMaxDamage = 0;
	}
	
	public override bool IsCanCache()
	{
		return true;
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_UpdateZhengBaData();
	}
	
	public override OBBENOR.CData Clone()
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	
	/// <summary>
	/// Cumulative damage is written before maximum damage. Since both are uint, a mismatched read
	/// order on either side would swap the values silently rather than fail.
	/// </summary>
	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.Marshal(m_dwDayAllDamage);
		OctetStream.Marshal(m_dwDayMaxDamage);
		
		return os;
	}
	
	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.UnMarshal(ref m_dwDayAllDamage);
		OctetStream.UnMarshal(ref m_dwDayMaxDamage);
	
		return os;
	}
	
	/// <summary>
	/// The CCore cast throws InvalidCastException for any other callback type, so the update below
	/// runs only for a CCore.
	/// </summary>
	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{	
		CCore guicontroller = (CCore) pNetworkCallBack;
		guicontroller.GetZhengBa().UpdateZhengBaData(m_dwDayAllDamage, m_dwDayMaxDamage);
	}
}
