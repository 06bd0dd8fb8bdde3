/*
 * Describes one buff instance on the wire: its ID, its level, the unit that added it, and two uint
 * time values for total and remaining duration, serialized in that field order.
 */
using OBBENOR;

public class BuffInfo : CData
{
	public BuffInfo()
	{
		Clear();
	}

	public override void Clear()
	{
		m_wBuffID         = 0;
		m_wBuffLevel      = 0;
		m_dwAddByUnitID   = 0;
		m_dwDuration      = 0;
		m_dwLeftTime      = 0;
	}

	
	public override CData CreateData()
	{
		return new BuffInfo();
	}
	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData pData = CreateData();
		tmpStream.Marshal(this);
		tmpStream.UnMarshal(pData);

		return pData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream Stream = (COctetsStream)os;
		os.Marshal(m_wBuffID);
		os.Marshal(m_wBuffLevel);
		os.Marshal(m_dwAddByUnitID);
		os.Marshal(m_dwDuration);
		os.Marshal(m_dwLeftTime);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream Stream = (COctetsStream)os;
		// Each read uses the same type as the matching write, two ushorts followed by three uints;
		// changing a field type on one side only shifts every value after it.
		os.UnMarshal(ref m_wBuffID);
		os.UnMarshal(ref m_wBuffLevel);
		os.UnMarshal(ref m_dwAddByUnitID);
		os.UnMarshal(ref m_dwDuration);
		os.UnMarshal(ref m_dwLeftTime);
		return os;
	}
	
	public ushort        m_wBuffID       ;
	public ushort        m_wBuffLevel    ;
	public uint          m_dwAddByUnitID ;
	public uint          m_dwDuration    ;//持续时间
	public uint          m_dwLeftTime    ;//剩余时间
}
