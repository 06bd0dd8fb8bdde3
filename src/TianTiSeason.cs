/*
 * Describes one season: an ID, a name, start and end month and day values, and two sorted maps
 * from rank to drop ID. Clear resets the scalars and empties both maps in place, and Marshal and
 * UnMarshal handle the fields in declaration order with the maps last.
 */
using System.Collections.Generic;
using OBBENOR;
public class TianTiSeason: CData {
	//赛季ID
	public uint m_dwSeasonID;
	//赛季名称
	public string m_strSeasonName;
	//开始月份
	public uint m_dwStartMonth;
	//开始日期
	public uint m_dwStartDay;
	//结束月
	public uint m_dwEndMonth;
	//结束日
	public uint m_dwEndDay;
	//Key = 排名 Value = 分服赛季奖励掉落包ID
	public SortedDictionary<uint, uint> m_oMapLocalServerSeasonRewardDropID;
	//Key = 排名 Value = 跨服赛季奖励掉落包ID
	public SortedDictionary<uint, uint> m_oMapAllServerSeasonRewardDropID;
	/// <summary>
	/// Month and day are separate uint fields with no year, and nothing here checks their range, so
	/// a value such as 13 for a month is accepted.
	/// </summary>
	public TianTiSeason()
	{
		m_dwSeasonID = 0;
		m_strSeasonName = string.Empty;
		m_dwStartMonth = 0;
		m_dwStartDay = 0;
		m_dwEndMonth = 0;
		m_dwEndDay = 0;
		m_oMapLocalServerSeasonRewardDropID = new SortedDictionary<uint, uint>();
		m_oMapAllServerSeasonRewardDropID = new SortedDictionary<uint, uint>();
	}

	public override void Clear()
	{
		m_dwSeasonID = 0;
		m_strSeasonName = string.Empty;
		m_dwStartMonth = 0;
		m_dwStartDay = 0;
		m_dwEndMonth = 0;
		m_dwEndDay = 0;
		m_oMapLocalServerSeasonRewardDropID.Clear();
		m_oMapAllServerSeasonRewardDropID.Clear();
	}

	public override CData CreateData()
	{
		return new TianTiSeason();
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
	/// SortedDictionary keeps keys in ascending order, so ranks added as 10, 1, 3 enumerate as 1,
	/// 3, 10; each rank maps to one drop ID.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).Marshal(m_dwSeasonID);
		oos.Marshal((string)m_strSeasonName);
		((IOctetsStream)oos).Marshal(m_dwStartMonth);
		((IOctetsStream)oos).Marshal(m_dwStartDay);
		((IOctetsStream)oos).Marshal(m_dwEndMonth);
		((IOctetsStream)oos).Marshal(m_dwEndDay);
		oos.Marshal(m_oMapLocalServerSeasonRewardDropID);
		oos.Marshal(m_oMapAllServerSeasonRewardDropID);
		return os;
	}
	/// <summary>
	/// Both maps are passed without ref and filled in their existing instances.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).UnMarshal(ref m_dwSeasonID);
		((IOctetsStream)oos).UnMarshal(ref m_strSeasonName);
		((IOctetsStream)oos).UnMarshal(ref m_dwStartMonth);
		((IOctetsStream)oos).UnMarshal(ref m_dwStartDay);
		((IOctetsStream)oos).UnMarshal(ref m_dwEndMonth);
		((IOctetsStream)oos).UnMarshal(ref m_dwEndDay);
		oos.UnMarshal(m_oMapLocalServerSeasonRewardDropID);
		oos.UnMarshal(m_oMapAllServerSeasonRewardDropID);
		return os;
	}
}
