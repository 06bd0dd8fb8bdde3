/*
 * Describes one score level entry: a minimum score, display values, three reward drop IDs and two
 * signed damage modifiers. Construction and Clear zero every number and empty the one string, and
 * Marshal and UnMarshal process all ten fields in declaration order, which Clone relies on.
 */
using OBBENOR;
public class TianTiScoreLevelCfg: CData {
	//最小分数
	public uint m_dwMinScore;
	//段位名称
	public uint m_dwLevelName;
	//段位类型
	public uint m_dwLevelType;
	//段位描述
	public string m_strLevelDesc;
	//段位图片ID
	public uint m_dwIconID;
	//升级奖励掉落包ID
	public uint m_dwLevelUpRewardDropID;
	//胜利奖励掉落包ID
	public uint m_dwWinRewardDropID;
	//失败奖励掉落包
	public uint m_dwFailRewardDropID;
	//伤害减免
	public int m_nDamageResist;
	//伤害加成
	public int m_nDamageStrike;
	/// <summary>
	/// m_dwLevelName is a uint, so it holds a number rather than text; m_strLevelDesc is the only
	/// string field.
	/// </summary>
	public TianTiScoreLevelCfg()
	{
		m_dwMinScore = 0;
		m_dwLevelName = 0;
		m_dwLevelType = 0;
		m_strLevelDesc = string.Empty;
		m_dwIconID = 0;
		m_dwLevelUpRewardDropID = 0;
		m_dwWinRewardDropID = 0;
		m_dwFailRewardDropID = 0;
		m_nDamageResist = 0;
		m_nDamageStrike = 0;
	}

	public override void Clear()
	{
		m_dwMinScore = 0;
		m_dwLevelName = 0;
		m_dwLevelType = 0;
		m_strLevelDesc = string.Empty;
		m_dwIconID = 0;
		m_dwLevelUpRewardDropID = 0;
		m_dwWinRewardDropID = 0;
		m_dwFailRewardDropID = 0;
		m_nDamageResist = 0;
		m_nDamageStrike = 0;
	}

	public override CData CreateData()
	{
		return new TianTiScoreLevelCfg();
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
	/// The description is written fourth, after the three leading uints; UnMarshal reads it at the
	/// same position, so moving it in one method alone would shift every later field.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).Marshal(m_dwMinScore);
		((IOctetsStream)oos).Marshal(m_dwLevelName);
		((IOctetsStream)oos).Marshal(m_dwLevelType);
		oos.Marshal((string)m_strLevelDesc);
		((IOctetsStream)oos).Marshal(m_dwIconID);
		((IOctetsStream)oos).Marshal(m_dwLevelUpRewardDropID);
		((IOctetsStream)oos).Marshal(m_dwWinRewardDropID);
		((IOctetsStream)oos).Marshal(m_dwFailRewardDropID);
		((IOctetsStream)oos).Marshal(m_nDamageResist);
		((IOctetsStream)oos).Marshal(m_nDamageStrike);
		return os;
	}
	/// <summary>
	/// m_nDamageResist and m_nDamageStrike are int, so they can be negative, for example -5, unlike
	/// the uint fields.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).UnMarshal(ref m_dwMinScore);
		((IOctetsStream)oos).UnMarshal(ref m_dwLevelName);
		((IOctetsStream)oos).UnMarshal(ref m_dwLevelType);
		((IOctetsStream)oos).UnMarshal(ref m_strLevelDesc);
		((IOctetsStream)oos).UnMarshal(ref m_dwIconID);
		((IOctetsStream)oos).UnMarshal(ref m_dwLevelUpRewardDropID);
		((IOctetsStream)oos).UnMarshal(ref m_dwWinRewardDropID);
		((IOctetsStream)oos).UnMarshal(ref m_dwFailRewardDropID);
		((IOctetsStream)oos).UnMarshal(ref m_nDamageResist);
		((IOctetsStream)oos).UnMarshal(ref m_nDamageStrike);
		return os;
	}
}
