/*
 * Describes a faction by ID with two lists of other faction IDs, one hostile and one friendly, and
 * serializes the ID followed by both lists. Clone rebuilds a copy by writing to and reading from a
 * fresh COctetsStream.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class FactionConf : OBBENOR.CData
{
    public FactionConf() : base()
    {
        m_wFactionID = 0;
        m_oOppositeFactions = new List<ushort>();
        m_oAmicableFactions = new List<ushort>();
    }
    /// <summary>
    /// Empties both lists in place rather than replacing them.
    /// </summary>
    public override void Clear()
    {
        m_wFactionID = 0;
        m_oOppositeFactions.Clear();
        m_oAmicableFactions.Clear();
    }
    public override CData CreateData()
    {
        return new FactionConf();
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
        // The lists go through the COctetsStream overloads, so os must be that type or s is null
        // and the call throws.
        COctetsStream s = os as COctetsStream;
        os.Marshal(m_wFactionID);
        s.Marshal(m_oOppositeFactions);
        s.Marshal(m_oAmicableFactions);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        os.UnMarshal(ref m_wFactionID);
        s.UnMarshal(m_oOppositeFactions);
        s.UnMarshal(m_oAmicableFactions);
        return os;
    }
    public ushort m_wFactionID;  //阵营ID
    /// <summary>
    /// Nothing here keeps an ID from appearing in both lists or more than once in one list.
    /// </summary>
    public List<ushort> m_oOppositeFactions;  //敌对阵营列表
    public List<ushort> m_oAmicableFactions;  //友好阵营列表
}
