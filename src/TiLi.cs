/*
 * Two serializable records. TiLi pairs a ushort amount with a uint last-update time, and
 * TiLiTableCfg groups a ushort account level, a ushort restore amount and a ushort cap. Both use
 * matching constructor and Clear defaults of zero, a CreateData factory, and Marshal/UnMarshal
 * that move fields in declaration order. Clone round-trips through a COctetsStream, so it copies
 * exactly what those two methods carry.
 */
using OBBENOR;
using GameCore;
/// <summary>
/// [AutoCode(CHSName=体力)]
/// </summary>
public class TiLi : CData {

	/// <summary>
	/// [AutoCode(CHSName=体力)]
	/// </summary>
	public ushort m_wTiLi;
	/// <summary>
	/// [AutoCode(CHSName=上次更新时间)]
	/// </summary>
	public uint m_dwLastUpdateTime;
	/// <summary>
	/// Zeros both fields. Because the amount is a ushort, it can hold at most 65535.
	/// </summary>
	public override void Clear()
	{
		m_wTiLi = (ushort)0;
		m_dwLastUpdateTime = (uint)0;
	}

	public TiLi()
	{
		m_wTiLi = (ushort)0;
		m_dwLastUpdateTime = (uint)0;
	}

	public override CData CreateData()
	{
		return new TiLi();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData pReturnValue = CreateData();
		temp.Marshal((CData)this);
		temp.UnMarshal(pReturnValue);
		return pReturnValue;
	}

	/// <summary>
	/// Writes the amount first, then the time; UnMarshal reads in this same order, and reversing
	/// either side would misread both fields.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).Marshal(m_wTiLi);
		((IOctetsStream)thisTemp).Marshal(m_dwLastUpdateTime);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).UnMarshal(ref m_wTiLi);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwLastUpdateTime);
		return os;
	}
};

/// <summary>
/// [AutoCode(CHSName=体力恢复表)]
/// </summary>
public class TiLiTableCfg : CData {

	/// <summary>
	/// [AutoCode(CHSName=玩家等级)]
	/// </summary>
	public ushort m_wAccountLevel;
	/// <summary>
	/// [AutoCode(CHSName=回复体力)]
	/// </summary>
	public ushort m_wRestoreTiLi;
	/// <summary>
	/// [AutoCode(CHSName=体力上限)]
	/// </summary>
	public ushort m_wTiLiMax;
	public override void Clear()
	{
		m_wAccountLevel = (ushort)0;
		m_wRestoreTiLi = (ushort)0;
		m_wTiLiMax = (ushort)0;
	}

	public TiLiTableCfg()
	{
		m_wAccountLevel = (ushort)0;
		m_wRestoreTiLi = (ushort)0;
		m_wTiLiMax = (ushort)0;
	}

	public override CData CreateData()
	{
		return new TiLiTableCfg();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData pReturnValue = CreateData();
		temp.Marshal((CData)this);
		temp.UnMarshal(pReturnValue);
		return pReturnValue;
	}

	/// <summary>
	/// Writes level, restore amount, then cap: three ushort values in a fixed order that UnMarshal
	/// mirrors.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).Marshal(m_wAccountLevel);
		((IOctetsStream)thisTemp).Marshal(m_wRestoreTiLi);
		((IOctetsStream)thisTemp).Marshal(m_wTiLiMax);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).UnMarshal(ref m_wAccountLevel);
		((IOctetsStream)thisTemp).UnMarshal(ref m_wRestoreTiLi);
		((IOctetsStream)thisTemp).UnMarshal(ref m_wTiLiMax);
		return os;
	}
};
