/*
 * Wraps a list of TianTiSeasonInfo entries as a CData; the list is allocated once, emptied in
 * place by Clear, and handed to the stream whole by Marshal and UnMarshal.
 */
using System.Collections.Generic;
using OBBENOR;
public class TianTiInfo: CData {
	//TianTiSeasonInfo
	public List<TianTiSeasonInfo> m_oVecTianTiSeasonInfo;
	public TianTiInfo()
	{
		m_oVecTianTiSeasonInfo = new List<TianTiSeasonInfo>();
	}

	public override void Clear()
	{
		m_oVecTianTiSeasonInfo.Clear();
	}

	public override CData CreateData()
	{
		return new TianTiInfo();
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
		oos.Marshal(m_oVecTianTiSeasonInfo);
		return os;
	}
	/// <summary>
	/// The list goes in without ref, so reading fills the existing instance created in the
	/// constructor.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(m_oVecTianTiSeasonInfo);
		return os;
	}
}
