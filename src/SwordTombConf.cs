/*
 * Holds one sword-tomb draw configuration as a flat set of ushort and uint values: an ID, the
 * guarantee count and drop-library IDs, the single and ten-draw costs, the free-refresh value, the
 * item consumed by a single draw, the reward drop and the required VIP level. The constructor and
 * Clear both set all twelve fields to zero. Clone round-trips through a new COctetsStream, so the
 * copy contains whatever Marshal writes and UnMarshal reads. The two methods follow the same
 * twelve-field order.
 */
using OBBENOR;

// 剑冢抽奖配置
public class SwordTombConf : CData
{
    /// <summary>
    /// This is a ushort, so it is limited to 65535, the same range as m_wCycleCount,
    /// m_wDropItemCount and m_wNeedVipLevel. The other eight fields are uint.
    /// </summary>
    public ushort m_wID;
    public ushort m_wCycleCount;
    public uint m_dwNormalLibID;
    public uint m_dwCycleLibID;
    public uint m_dwCycleLibID2;
    public uint m_dwOnceCost;
    public uint m_dwTenCost;
    public uint m_dwFreeRefresh;
    public uint m_dwSwordTombOnceItemID;
    public uint m_dwDropItemID;
    public ushort m_wDropItemCount;
    public ushort m_wNeedVipLevel;

    /// <summary>
    /// Zeroes every field, giving the same state that Clear produces.
    /// </summary>
    public SwordTombConf()
    {
        m_wID = 0;
        m_wCycleCount = 0;
        m_dwNormalLibID = 0;
        m_dwCycleLibID = 0;
        m_dwCycleLibID2 = 0;
        m_dwOnceCost = 0;
        m_dwTenCost = 0;
        m_dwFreeRefresh = 0;
        m_dwSwordTombOnceItemID = 0;
        m_dwDropItemID = 0;
        m_wDropItemCount = 0;
        m_wNeedVipLevel = 0;
    }

    /// <summary>
    /// There are no collections in this class, so resetting to defaults is just assigning zero to
    /// each field.
    /// </summary>
    public override void Clear()
    {
        m_wID = 0;
        m_wCycleCount = 0;
        m_dwNormalLibID = 0;
        m_dwCycleLibID = 0;
        m_dwCycleLibID2 = 0;
        m_dwOnceCost = 0;
        m_dwTenCost = 0;
        m_dwFreeRefresh = 0;
        m_dwSwordTombOnceItemID = 0;
        m_dwDropItemID = 0;
        m_wDropItemCount = 0;
        m_wNeedVipLevel = 0;
    }

    public override CData CreateData()
    {
        return new SwordTombConf();
    }

    public override CData Clone()
    {
        COctetsStream OctetStream = new COctetsStream();
        CData NewData = this.CreateData();

        OctetStream.Marshal(this);
        OctetStream.UnMarshal(NewData);
        return NewData;
    }

    /// <summary>
    /// Writes the twelve fields in declaration order, from m_wID through m_wNeedVipLevel. That
    /// order is the whole encoding, since no field names or lengths are written.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream OctetStream = (COctetsStream)os;
        OctetStream.Marshal(m_wID);									    // ID
        OctetStream.Marshal(m_wCycleCount);							// 保底次数
        OctetStream.Marshal(m_dwNormalLibID);							// 奖池掉落
        OctetStream.Marshal(m_dwCycleLibID);							// 保底次数掉落
        OctetStream.Marshal(m_dwCycleLibID2);							// 10次保底，大奖池掉落ID
        OctetStream.Marshal(m_dwOnceCost);							    // 单次探险消耗
        OctetStream.Marshal(m_dwTenCost);							    // 批量探险消耗 
        OctetStream.Marshal(m_dwFreeRefresh);							// 刷新免费次数 
        OctetStream.Marshal(m_dwSwordTombOnceItemID);					// 单次探险剑冢消耗剑冢令
        OctetStream.Marshal(m_dwDropItemID);							// 奖励掉落ID
        OctetStream.Marshal(m_wDropItemCount);						    // 奖励掉落数量
        OctetStream.Marshal(m_wNeedVipLevel);							// 需求vip等级
        return os;
    }

    /// <summary>
    /// Reads each field by ref in the order Marshal used. Inserting a field here but not in
    /// Marshal, or the reverse, shifts every value after it.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream OctetStream = (COctetsStream)os;
        OctetStream.UnMarshal(ref m_wID);							    // ID
        OctetStream.UnMarshal(ref m_wCycleCount);					    // 保底次数
        OctetStream.UnMarshal(ref m_dwNormalLibID);				        // 奖池掉落
        OctetStream.UnMarshal(ref m_dwCycleLibID);				        // 保底次数掉落
        OctetStream.UnMarshal(ref m_dwCycleLibID2);					    // 10次保底，大奖池掉落ID
        OctetStream.UnMarshal(ref m_dwOnceCost);						// 单次探险消耗
        OctetStream.UnMarshal(ref m_dwTenCost);						    // 批量探险消耗 
        OctetStream.UnMarshal(ref m_dwFreeRefresh);					    // 刷新免费次数 
        OctetStream.UnMarshal(ref m_dwSwordTombOnceItemID);			    // 单次探险剑冢消耗剑冢令
        OctetStream.UnMarshal(ref m_dwDropItemID);						// 奖励掉落ID
        OctetStream.UnMarshal(ref m_wDropItemCount);					// 奖励掉落数量
        OctetStream.UnMarshal(ref m_wNeedVipLevel);					    // 需求vip等级
        return os;
    }
}
