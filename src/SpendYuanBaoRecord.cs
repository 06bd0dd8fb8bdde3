/*
 * Stores a uint time value and a uint count, both starting at zero, and moves them through a
 * COctetsStream with time handled before count.
 */
using OBBENOR;
public class SpendYuanBaoRecord: CData {
	//时间
	public uint m_dwTime;
	//计数
	public uint m_dwCount;
	public SpendYuanBaoRecord()
	{
		m_dwTime = 0;
		m_dwCount = 0;
	}

	public override void Clear()
	{
		m_dwTime = 0;
		m_dwCount = 0;
	}

	public override CData CreateData()
	{
		return new SpendYuanBaoRecord();
	}

	public override CData Clone()
	{
			COctetsStream oos = new COctetsStream();
			CData clone = CreateData();
			oos.Marshal((CData)this);
			oos.UnMarshal(clone);
			return clone;
		}
	/// <summary>
	/// The casts route each uint through the IOctetsStream overload of Marshal; the same os is
	/// returned to the caller.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).Marshal(m_dwTime);
		((IOctetsStream)oos).Marshal(m_dwCount);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).UnMarshal(ref m_dwTime);
		((IOctetsStream)oos).UnMarshal(ref m_dwCount);
		return os;
	}
}
