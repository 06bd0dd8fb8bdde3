/*
 * Describes one hero bond row that links a triggering hero to a next hero, with the buff ID, buff
 * level and next-hero buff involved. All six fields start at zero. Marshal and UnMarshal walk them
 * in declaration order, mixing a ushort ID with uint fields, so the field types must match on both
 * sides.
 */
using OBBENOR;


/// <summary>
/// 伙伴缘分配置表
/// </summary>
public class HeroChainConf : CData
{
	public ushort m_wID;			//无意义ID
	public uint m_dwPreHeroID;	//触发伙伴
	public uint m_dwNextHeroID;	//下一伙伴
	public uint m_dwBuffID;	//buffID
	public uint m_dwBuffLevel;	//buff等级
	public uint m_dwNextHeroBuff;	//下一伙伴buff
	
	public HeroChainConf()
	{
		m_wID = 0;
		m_dwPreHeroID = 0;
		m_dwNextHeroID = 0;
		m_dwBuffID = 0;
		m_dwBuffLevel = 0;
		m_dwNextHeroBuff = 0;
	}
	public override void Clear()
	{
		m_wID = 0;
		m_dwPreHeroID = 0;
		m_dwNextHeroID = 0;
		m_dwBuffID = 0;
		m_dwBuffLevel = 0;
		m_dwNextHeroBuff = 0;
	}
	
	public override CData CreateData()
	{
		return new HeroChainConf();
	}
	
	public override CData Clone()
	{
		COctetsStream _os_ = new COctetsStream();
		CData _ret_ = CreateData();
		_os_.Marshal(this);
		_os_.UnMarshal(_ret_);
		return _ret_;
	}
	/// <summary>
	///	编码
	/// </summary>
	public override IOctetsStream Marshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		// m_wID is a ushort, so a different Marshal overload is used than for the uint fields that
		// follow; changing its type changes both ends.
		_os_.Marshal(m_wID);
		_os_.Marshal(m_dwPreHeroID);
		_os_.Marshal(m_dwNextHeroID);
		_os_.Marshal(m_dwBuffID);
		_os_.Marshal(m_dwBuffLevel);
		_os_.Marshal(m_dwNextHeroBuff);
        return os;
	}
	/// <summary>
	///	解码
	/// </summary>
	public override IOctetsStream UnMarshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_wID);
		_os_.UnMarshal(ref m_dwPreHeroID);
		_os_.UnMarshal(ref m_dwNextHeroID);
		_os_.UnMarshal(ref m_dwBuffID);
		_os_.UnMarshal(ref m_dwBuffLevel);
		_os_.UnMarshal(ref m_dwNextHeroBuff);
        return os;
	}
}
