/*
 * A configuration record with a ushort ID, a begin and end hour, a uint amount, a ushort
 * probability value, and a uint minimum and maximum count. Fields are serialized one by one in
 * declaration order. The constructor and Clear set every field to zero, and Clone copies through a
 * Marshal/UnMarshal round trip on a fresh COctetsStream.
 */
using OBBENOR;
using GameCore;
public class TimeReceiveCfg : CData
{

	public ushort m_wTimeID;
	/// <summary>
	/// Begin and end hours are stored independently. Nothing here requires begin to be no later
	/// than end, or either to fall within a day.
	/// </summary>
	public ushort m_wHourBegin;
	public ushort m_wHourEnd;
	public uint m_dwTili;
	/// <summary>
	/// The probability is a raw ushort, and this class does not fix the scale it is measured on.
	/// </summary>
	public ushort m_wExtraYuanBaoProb;
	/// <summary>
	/// The minimum and maximum counts are not checked against each other here.
	/// </summary>
	public uint m_dwMinYuanBaoCount;
	public uint m_dwMaxYuanBaoCount;

	public TimeReceiveCfg()
	{
		m_wTimeID = (ushort)0;
		m_wHourBegin = (ushort)0;
		m_wHourEnd = (ushort)0;
		m_dwTili = (uint)0;
		m_wExtraYuanBaoProb = (ushort)0;
		m_dwMinYuanBaoCount = (uint)0;
		m_dwMaxYuanBaoCount = (uint)0;
	}

	public override void Clear()
	{
		m_wTimeID = (ushort)0;
		m_wHourBegin = (ushort)0;
		m_wHourEnd = (ushort)0;
		m_dwTili = (uint)0;
		m_wExtraYuanBaoProb = (ushort)0;
		m_dwMinYuanBaoCount = (uint)0;
		m_dwMaxYuanBaoCount = (uint)0;
	}

	public override CData CreateData()
	{
		return new TimeReceiveCfg();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData pReturnValue = CreateData();
		temp.Marshal((CData)this);
		temp.UnMarshal(pReturnValue);
		return pReturnValue;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).Marshal(m_wTimeID);
		((IOctetsStream)thisTemp).Marshal(m_wHourBegin);
		((IOctetsStream)thisTemp).Marshal(m_wHourEnd);
		((IOctetsStream)thisTemp).Marshal(m_dwTili);
		((IOctetsStream)thisTemp).Marshal(m_wExtraYuanBaoProb);
		((IOctetsStream)thisTemp).Marshal(m_dwMinYuanBaoCount);
		((IOctetsStream)thisTemp).Marshal(m_dwMaxYuanBaoCount);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).UnMarshal(ref m_wTimeID);
		((IOctetsStream)thisTemp).UnMarshal(ref m_wHourBegin);
		((IOctetsStream)thisTemp).UnMarshal(ref m_wHourEnd);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwTili);
		((IOctetsStream)thisTemp).UnMarshal(ref m_wExtraYuanBaoProb);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwMinYuanBaoCount);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwMaxYuanBaoCount);
		return os;
	}
}
