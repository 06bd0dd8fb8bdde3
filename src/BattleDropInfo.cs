/*
 * Holds the rewards one battle drop produces (gold, m_wYuanBao, a list of item changes, guild
 * contribution and stamina) and serializes them as a flat field sequence through the OBBENOR
 * stream. Clone copies by round-tripping through a fresh COctetsStream, so Marshal and UnMarshal
 * must keep the same field order.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class BattleDropInfo : OBBENOR.CData
{
    public BattleDropInfo() : base()
    {
        m_nGold = 0;
        m_wYuanBao = 0;
        m_oItems = new List<ItemChangeInfo>();
        m_dwGuildContribution = 0;
        m_dwTili = 0;
    }
    /// <summary>
    /// Resets the scalars to their constructor values and empties the item list in place, so code
    /// holding m_oItems keeps a valid list.
    /// </summary>
    public override void Clear()
    {
        m_nGold = 0;
        m_wYuanBao = 0;
        m_oItems.Clear();
        m_dwGuildContribution = 0;
        m_dwTili = 0;
    }
    public override CData CreateData()
    {
        return new BattleDropInfo();
    }
    public override CData Clone()
    {
        COctetsStream s = new COctetsStream();
        CData n = CreateData();

        // Writes this object into the new stream, then reads it back into the blank instance, so
        // the copy carries only serialized fields.
        s.Marshal(this);
        s.UnMarshal(n);
        return n;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // os must be a COctetsStream; otherwise s is null and writing the item list throws.
        COctetsStream s = os as COctetsStream;
        os.Marshal(m_nGold);
        os.Marshal(m_wYuanBao);
        s.Marshal(m_oItems);
        os.Marshal(m_dwGuildContribution);
        os.Marshal(m_dwTili);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        os.UnMarshal(ref m_nGold);
        os.UnMarshal(ref m_wYuanBao);
        s.UnMarshal(m_oItems);
        os.UnMarshal(ref m_dwGuildContribution);
        os.UnMarshal(ref m_dwTili);
        return os;
    }
    public int m_nGold;  //金币
    public ushort m_wYuanBao;  
    public List<ItemChangeInfo> m_oItems;  //掉落的物品
    public uint m_dwGuildContribution;  //公会贡献值
    public uint m_dwTili;  //体力
}
