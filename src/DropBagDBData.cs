/*
 * Stores per-battle drop state: m_oFakeN maps a byte key to a ushort, and m_oDropRecord maps a
 * ushort key to a BattleDropInfo for the stage. Both maps are serialized whole through
 * COctetsStream, m_oFakeN first, and Clone copies by writing then reading that stream.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class DropBagDBData : OBBENOR.CData
{
    public DropBagDBData() : base()
    {
        // SortedDictionary keeps keys ascending and allows no duplicate key.
        m_oFakeN = new SortedDictionary<byte, ushort>();
        m_oDropRecord = new SortedDictionary<ushort, BattleDropInfo>();
    }
    public override void Clear()
    {
        m_oFakeN.Clear();
        m_oDropRecord.Clear();
    }
    public override CData CreateData()
    {
        return new DropBagDBData();
    }
    public override CData Clone()
    {
        COctetsStream s = new COctetsStream();
        CData n = CreateData();

        s.Marshal(this);
        s.UnMarshal(n);
        return n;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        s.Marshal(m_oFakeN);
        s.Marshal(m_oDropRecord);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // The cast must succeed; a stream of another type leaves s null and the first UnMarshal
        // throws.
        COctetsStream s = os as COctetsStream;
        s.UnMarshal(m_oFakeN);
        s.UnMarshal(m_oDropRecord);
        return os;
    }
    public SortedDictionary<byte, ushort> m_oFakeN;  //k次随机到的n
    public SortedDictionary<ushort, BattleDropInfo> m_oDropRecord;  //本次战斗关卡的掉落记录
}
