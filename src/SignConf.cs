/*
 * Pairs a ushort month with a list of MonthSignData entries; Marshal writes the month then the
 * list, and UnMarshal reads them back in that order.
 */
using System.Collections.Generic;
using OBBENOR;
public class SignConf: CData {
	//月份
	public ushort m_wMonth;
	//签到数据
	public List<MonthSignData> m_oSignData;
	public SignConf()
	{
		m_wMonth = 0;
		m_oSignData = new List<MonthSignData>();
	}

	public override void Clear()
	{
		m_wMonth = 0;
		m_oSignData.Clear();
	}

	public override CData CreateData()
	{
		return new SignConf();
	}

	public override CData Clone()
	{
			COctetsStream oos = new COctetsStream();
			CData clone = CreateData();
			oos.Marshal((CData)this);
			oos.UnMarshal(clone);
			return clone;
		}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).Marshal(m_wMonth);
		oos.Marshal(m_oSignData);
		return os;
	}
	/// <summary>
	/// The list is passed without ref, so it is filled in place and must not be null; the
	/// constructor allocates it, and Clear only empties it.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).UnMarshal(ref m_wMonth);
		oos.UnMarshal(m_oSignData);
		return os;
	}
}
