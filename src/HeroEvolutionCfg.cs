/*
 * Holds the requirements for one hero star level: the soul amount needed, a growth rate, and two
 * costs kept as signed ints. All fields start at zero and are written in declaration order, and
 * UnMarshal mirrors that order.
 */
using OBBENOR;


public class HeroEvolutionCfg : CData
{
	public ushort m_wHeroStarLevel;	//星级
	public uint m_dwNeededSoulNum;	//所需友情值
	public uint m_dwGrowRate;		//成长率
	public int m_nCostMoney;		//需要消耗的金钱
	public int m_nYokeCostMoney;		//需要消耗的历练
	
	public HeroEvolutionCfg()
	{
		m_wHeroStarLevel = 0;
		m_dwNeededSoulNum = 0;
		m_dwGrowRate = 0;
		m_nCostMoney = 0;
		m_nYokeCostMoney = 0;
	}
	public override void Clear()
	{
		m_wHeroStarLevel = 0;
		m_dwNeededSoulNum = 0;
		m_dwGrowRate = 0;
		m_nCostMoney = 0;
		m_nYokeCostMoney = 0;
	}
	
	public override CData CreateData()
	{
		return new HeroEvolutionCfg();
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
		_os_.Marshal(m_wHeroStarLevel);
		_os_.Marshal(m_dwNeededSoulNum);
		_os_.Marshal(m_dwGrowRate);
		_os_.Marshal(m_nCostMoney);
		_os_.Marshal(m_nYokeCostMoney);
        return os;
	}
	/// <summary>
	///	解码
	/// </summary>
	public override IOctetsStream UnMarshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		// The star level is read first as a ushort, matching Marshal; every later field depends on
		// this position.
		_os_.UnMarshal(ref m_wHeroStarLevel);
		_os_.UnMarshal(ref m_dwNeededSoulNum);
		_os_.UnMarshal(ref m_dwGrowRate);
		_os_.UnMarshal(ref m_nCostMoney);
		_os_.UnMarshal(ref m_nYokeCostMoney);
        return os;
	}
}
