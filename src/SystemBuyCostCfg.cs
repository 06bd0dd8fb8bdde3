/*
 * Holds a ushort times value and seven uint cost fields as one CData record. The constructor and
 * Clear set all eight to zero, and Marshal and UnMarshal handle them in declaration order, which
 * Clone depends on when it writes this object out and reads it back into a new instance.
 */
using OBBENOR;
public class SystemBuyCostCfg: CData {
	//次数
	public ushort m_wTimes;
	//体力花费
	public uint m_dwTiliCost;
	//技能点花费
	public uint m_dwSkillPointCost;
	//竞技场挑战次数花费
	public uint m_dwArenaCost;
	//竞技场恢复次数花费
	public uint m_dwArenaResetCost;
	//征霸花费
	public uint m_dwZhengBaCost;
	//重置扫荡次数花费
	public uint m_dwResetSaoDangCost;
	//点金手消耗的元宝数
	public uint m_dwDianJinSpendYuanBao;
	public SystemBuyCostCfg()
	{
		m_wTimes = 0;
		m_dwTiliCost = 0;
		m_dwSkillPointCost = 0;
		m_dwArenaCost = 0;
		m_dwArenaResetCost = 0;
		m_dwZhengBaCost = 0;
		m_dwResetSaoDangCost = 0;
		m_dwDianJinSpendYuanBao = 0;
	}

	/// <summary>
	/// Resets to the same values as the constructor, so a cleared instance matches a new one field
	/// by field.
	/// </summary>
	public override void Clear()
	{
		m_wTimes = 0;
		m_dwTiliCost = 0;
		m_dwSkillPointCost = 0;
		m_dwArenaCost = 0;
		m_dwArenaResetCost = 0;
		m_dwZhengBaCost = 0;
		m_dwResetSaoDangCost = 0;
		m_dwDianJinSpendYuanBao = 0;
	}

	public override CData CreateData()
	{
		return new SystemBuyCostCfg();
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
	/// Wire order is m_wTimes, then the seven costs from m_dwTiliCost to m_dwDianJinSpendYuanBao; a
	/// new field must be added at the same position here and in UnMarshal.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).Marshal(m_wTimes);
		((IOctetsStream)oos).Marshal(m_dwTiliCost);
		((IOctetsStream)oos).Marshal(m_dwSkillPointCost);
		((IOctetsStream)oos).Marshal(m_dwArenaCost);
		((IOctetsStream)oos).Marshal(m_dwArenaResetCost);
		((IOctetsStream)oos).Marshal(m_dwZhengBaCost);
		((IOctetsStream)oos).Marshal(m_dwResetSaoDangCost);
		((IOctetsStream)oos).Marshal(m_dwDianJinSpendYuanBao);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).UnMarshal(ref m_wTimes);
		((IOctetsStream)oos).UnMarshal(ref m_dwTiliCost);
		((IOctetsStream)oos).UnMarshal(ref m_dwSkillPointCost);
		((IOctetsStream)oos).UnMarshal(ref m_dwArenaCost);
		((IOctetsStream)oos).UnMarshal(ref m_dwArenaResetCost);
		((IOctetsStream)oos).UnMarshal(ref m_dwZhengBaCost);
		((IOctetsStream)oos).UnMarshal(ref m_dwResetSaoDangCost);
		((IOctetsStream)oos).UnMarshal(ref m_dwDianJinSpendYuanBao);
		return os;
	}
}
