/*
 * Holds the account's arena counters, last fight time, bonus-display flag, bonus Yuanbao amount
 * and first-win flag, and serializes them through COctetsStream in declaration order. UnMarshal
 * reads the seven fields in exactly the order Marshal writes them. Clone depends on that by
 * round-tripping through one scratch stream into a new instance. PtcG2CNtf_UpdateArenaData
 * overwrites four of these fields in place on the account's copy and leaves the bonus and
 * first-win fields as they are.
 */
using OBBENOR;

public class ArenaMainData : CData
{
    // 竞技玩家已次数
    public uint m_dwArenaFightTimes;
    // 上次挑战时间
    public uint m_dwLastFightTime;
    // 已清除CD次数
    public uint m_dwResetFightCDCount;
    // 已购买竞技次数
    public uint m_dwAddFightTimesCount;
    // 显示排名奖励按钮
    public byte m_btShowBonus;
    // 排名奖励元宝数
    public ulong m_qwBonusYuanbao;
    // 已经领取首胜
    public bool m_bNotFirst;
    
    public ArenaMainData()
        : base()
    {
        m_dwArenaFightTimes = 0;
        m_dwLastFightTime = 0;
        m_dwResetFightCDCount = 0;
        m_dwAddFightTimesCount = 0;
        m_btShowBonus = 0;
        m_qwBonusYuanbao = 0;
        m_bNotFirst = false;
    }
    
    public override void Clear()
    {
        m_dwArenaFightTimes = 0;
        m_dwLastFightTime = 0;
        m_dwResetFightCDCount = 0;
        m_dwAddFightTimesCount = 0;
        m_btShowBonus = 0;
        m_qwBonusYuanbao = 0;
        m_bNotFirst = false;
    }

    public override CData CreateData()
    {
        return new ArenaMainData();
    }
    
    /// <summary>
    /// The copy shares no references with this object, because every field here is a value type.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oKStream = new COctetsStream();
        CData poData = CreateData();
        oKStream.Marshal(this);
        oKStream.UnMarshal(poData);
        return poData;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;

        oKStream.Marshal(m_dwArenaFightTimes);
        oKStream.Marshal(m_dwLastFightTime);
        oKStream.Marshal(m_dwResetFightCDCount);
        oKStream.Marshal(m_dwAddFightTimesCount);
        oKStream.Marshal(m_btShowBonus);
        oKStream.Marshal(m_qwBonusYuanbao);
        oKStream.Marshal(m_bNotFirst);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;

        oKStream.UnMarshal(ref m_dwArenaFightTimes);
        oKStream.UnMarshal(ref m_dwLastFightTime);
        oKStream.UnMarshal(ref m_dwResetFightCDCount);
        oKStream.UnMarshal(ref m_dwAddFightTimesCount);
        oKStream.UnMarshal(ref m_btShowBonus);
        oKStream.UnMarshal(ref m_qwBonusYuanbao);
        oKStream.UnMarshal(ref m_bNotFirst);
        return os;
    }
}
