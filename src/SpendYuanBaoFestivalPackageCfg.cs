/*
 * Pairs a uint spend amount with a uint drop ID as one CData record, written and read in that
 * order, with both fields zeroed on construction and by Clear.
 */
using OBBENOR;
public class SpendYuanBaoFestivalPackageCfg: CData {
	//花费元宝数
	public uint m_dwSpendYuanBao;
	//掉落ID
	public uint m_dwDropID;
	public SpendYuanBaoFestivalPackageCfg()
	{
		m_dwSpendYuanBao = 0;
		m_dwDropID = 0;
	}

	public override void Clear()
	{
		m_dwSpendYuanBao = 0;
		m_dwDropID = 0;
	}

	public override CData CreateData()
	{
		return new SpendYuanBaoFestivalPackageCfg();
	}

	/// <summary>
	/// Relies on Marshal and UnMarshal handling the same fields in the same order, since the copy
	/// is read back from what was just written.
	/// </summary>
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
		((IOctetsStream)oos).Marshal(m_dwSpendYuanBao);
		((IOctetsStream)oos).Marshal(m_dwDropID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).UnMarshal(ref m_dwSpendYuanBao);
		((IOctetsStream)oos).UnMarshal(ref m_dwDropID);
		return os;
	}
}
