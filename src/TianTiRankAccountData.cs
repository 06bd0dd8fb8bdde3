/*
 * Holds one account's ranking record, identity, zone, score and game counters plus display values,
 * as a CData whose constructor and Clear set every field to zero or an empty string. Marshal and
 * UnMarshal handle all eleven fields in declaration order, and Clone copies the record by running
 * the two in turn.
 */
using OBBENOR;
public class TianTiRankAccountData: CData {
	//AccountID
	public ulong m_qwAccountID;
	//天梯积分
	public uint m_dwTianTiScore;
	//胜利场次
	public uint m_dwWinGameCount;
	//总场次
	public uint m_dwTotalGameCount;
	//天梯排名
	public uint m_dwRank;
	//源区ID
	public ushort m_wSrcZoneID;
	//出生区ID
	public ushort m_wBirthZoneID;
	//用户名
	public string m_strAccountName;
	//头像ID
	public uint m_dwHeadImageID;
	//等级
	public ushort m_wLevel;
	//VIP等级
	public byte m_btVipLevel;
	public TianTiRankAccountData()
	{
		m_qwAccountID = 0;
		m_dwTianTiScore = 0;
		m_dwWinGameCount = 0;
		m_dwTotalGameCount = 0;
		m_dwRank = 0;
		m_wSrcZoneID = 0;
		m_wBirthZoneID = 0;
		m_strAccountName = string.Empty;
		m_dwHeadImageID = 0;
		m_wLevel = 0;
		m_btVipLevel = 0;
	}

	/// <summary>
	/// Nothing here ties m_dwWinGameCount to m_dwTotalGameCount; a cleared record has a total of 0,
	/// so a win ratio such as 30 / 40 = 0.75 needs a zero check before dividing.
	/// </summary>
	public override void Clear()
	{
		m_qwAccountID = 0;
		m_dwTianTiScore = 0;
		m_dwWinGameCount = 0;
		m_dwTotalGameCount = 0;
		m_dwRank = 0;
		m_wSrcZoneID = 0;
		m_wBirthZoneID = 0;
		m_strAccountName = string.Empty;
		m_dwHeadImageID = 0;
		m_wLevel = 0;
		m_btVipLevel = 0;
	}

	public override CData CreateData()
	{
		return new TianTiRankAccountData();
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
	/// m_btVipLevel is a byte, so only 0 to 255 fits; the name string sits eighth, between the zone
	/// IDs and the image ID.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).Marshal(m_qwAccountID);
		((IOctetsStream)oos).Marshal(m_dwTianTiScore);
		((IOctetsStream)oos).Marshal(m_dwWinGameCount);
		((IOctetsStream)oos).Marshal(m_dwTotalGameCount);
		((IOctetsStream)oos).Marshal(m_dwRank);
		((IOctetsStream)oos).Marshal(m_wSrcZoneID);
		((IOctetsStream)oos).Marshal(m_wBirthZoneID);
		oos.Marshal((string)m_strAccountName);
		((IOctetsStream)oos).Marshal(m_dwHeadImageID);
		((IOctetsStream)oos).Marshal(m_wLevel);
		((IOctetsStream)oos).Marshal(m_btVipLevel);
		return os;
	}
	/// <summary>
	/// Mirrors Marshal field by field; the name string is read into the existing field by ref.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).UnMarshal(ref m_qwAccountID);
		((IOctetsStream)oos).UnMarshal(ref m_dwTianTiScore);
		((IOctetsStream)oos).UnMarshal(ref m_dwWinGameCount);
		((IOctetsStream)oos).UnMarshal(ref m_dwTotalGameCount);
		((IOctetsStream)oos).UnMarshal(ref m_dwRank);
		((IOctetsStream)oos).UnMarshal(ref m_wSrcZoneID);
		((IOctetsStream)oos).UnMarshal(ref m_wBirthZoneID);
		((IOctetsStream)oos).UnMarshal(ref m_strAccountName);
		((IOctetsStream)oos).UnMarshal(ref m_dwHeadImageID);
		((IOctetsStream)oos).UnMarshal(ref m_wLevel);
		((IOctetsStream)oos).UnMarshal(ref m_btVipLevel);
		return os;
	}
}
