/*
 * Combines a nested BattleDropInfo with an EStarBaoBoxState; the nested object is created once in
 * the constructor and reused, being cleared by Clear and filled in place by UnMarshal.
 */
using OBBENOR;
public class StarBaoBoxInfo: CData {
	//BattleDropInfo
	public BattleDropInfo m_oBattleDropInfo;
	//状态
	public EStarBaoBoxState m_eStarBaoBoxState;
	public StarBaoBoxInfo()
	{
		m_oBattleDropInfo = new BattleDropInfo();
		m_eStarBaoBoxState = EStarBaoBoxState.ESBBS_CAN_NOT_OPEN;
	}

	public override void Clear()
	{
		m_oBattleDropInfo.Clear();
		m_eStarBaoBoxState = EStarBaoBoxState.ESBBS_CAN_NOT_OPEN;
	}

	public override CData CreateData()
	{
		return new StarBaoBoxInfo();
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
		oos.Marshal((CData)m_oBattleDropInfo);
		oos.Marshal(m_eStarBaoBoxState);
		return os;
	}
	/// <summary>
	/// The nested object is read into the existing instance, so m_oBattleDropInfo must not be null
	/// here or in Clear and Marshal.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal((CData)m_oBattleDropInfo);
		oos.UnMarshal(ref m_eStarBaoBoxState);
		return os;
	}
}
