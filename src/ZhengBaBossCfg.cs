/*
 * Pairs a ushort boss ID with a ushort life coefficient, both written and read in that order.
 * Construction and Clear zero both fields. Clone copies them through a fresh stream into a new
 * instance from CreateData.
 */
using System.Runtime.InteropServices;

public class ZhengBaBossCfg : OBBENOR.CData
{
	public ushort m_wBossID; //BossID
	public ushort m_wLifeCoef; //生命系数
	
	public ZhengBaBossCfg()
	{
		m_wBossID = 0;
		m_wLifeCoef = 0;
	}
	
	public override void Clear()
	{
		m_wBossID = 0;
		m_wLifeCoef = 0;
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new ZhengBaBossCfg();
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
	/// The ID is written first and the coefficient second. UnMarshal relies on that order, and
	/// because both are ushort, a swap would pass unnoticed.
	/// </summary>
	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.Marshal(m_wBossID);
		OctetStream.Marshal(m_wLifeCoef);
		
		return os;
	}
	
	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream OctetStream = (COctetsStream) os;
		OctetStream.UnMarshal(ref m_wBossID);
		OctetStream.UnMarshal(ref m_wLifeCoef);
	
		return os;
	}
}
