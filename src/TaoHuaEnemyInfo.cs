/*
 * Describes one TaoHua enemy entry. Its fields are a HeroInfo team list, a head value and name, a
 * level, a beaten flag, two indexes, the m_oHpInfo and m_oSpInfo maps, a fighting grade and an
 * account ID. TaoHuaData holds a list of these entries. Marshal and UnMarshal share an
 * eleven-field order that begins with the team list, and Clone copies an entry through that pair.
 */
using System.Collections.Generic;
using OBBENOR;

public class TaoHuaEnemyInfo : CData
{
    public TaoHuaEnemyInfo()
    {
        m_oTeam = new List<HeroInfo>();
        m_dwHead = 0;
        // The name starts, and is reset, as string.Empty rather than null.
        m_strName = string.Empty;
        m_wLevel = 0;
        m_bBeated = false;
        m_nIndex = 0;
        m_nBaoBoxIndex = 0;
        // Both maps are keyed by uint and enumerate in ascending key order.
        m_oHpInfo = new SortedDictionary<uint, float>();
        m_oSpInfo = new SortedDictionary<uint, float>();
        m_dwFightingGrade = 0;
        m_qwAccountID = 0;
    }
    public List<HeroInfo> m_oTeam;
    public uint m_dwHead;
    public string m_strName;
    public ushort m_wLevel;
    public bool m_bBeated;
    public int m_nIndex;
    public int m_nBaoBoxIndex;
    public SortedDictionary<uint, float> m_oHpInfo;
    public SortedDictionary<uint, float> m_oSpInfo;
    public uint m_dwFightingGrade;
    public ulong m_qwAccountID;


    /// <summary>
    /// Restores the constructor's values. Collections are emptied in place, while the name is
    /// reassigned.
    /// </summary>
    public override void Clear()
    {
        m_oTeam.Clear();
        m_dwHead = 0;
        m_strName = string.Empty;
        m_wLevel = 0;
        m_bBeated = false;
        m_nIndex = 0;
        m_nBaoBoxIndex = 0;
        m_oHpInfo.Clear();
        m_oSpInfo.Clear();
        m_dwFightingGrade = 0;
        m_qwAccountID = 0;
    }


    public override CData CreateData() { return new TaoHuaEnemyInfo(); }


    public override CData Clone()
    {
        COctetsStream oStream = new COctetsStream();
        CData pData = CreateData();
        oStream.Marshal(this);
        oStream.UnMarshal(pData);
        return pData;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.Marshal(m_oTeam);
        oStream.Marshal(m_dwHead);
        // The name is the only reference-type scalar. UnMarshal reads it by ref, so the field is
        // replaced with the decoded string.
        oStream.Marshal(m_strName);
        oStream.Marshal(m_wLevel);
        oStream.Marshal(m_bBeated);
        oStream.Marshal(m_nIndex);
        oStream.Marshal(m_nBaoBoxIndex);
        oStream.Marshal(m_oHpInfo);
        oStream.Marshal(m_oSpInfo);
        oStream.Marshal(m_dwFightingGrade);
        oStream.Marshal(m_qwAccountID);
        return os;
    }


    /// <summary>
    /// The team list comes first, before any scalar, and UnMarshal must keep it in that position.
    /// m_qwAccountID is the final field on both sides.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(m_oTeam);
        oStream.UnMarshal(ref m_dwHead);
        oStream.UnMarshal(ref m_strName);
        oStream.UnMarshal(ref m_wLevel);
        oStream.UnMarshal(ref m_bBeated);
        oStream.UnMarshal(ref m_nIndex);
        oStream.UnMarshal(ref m_nBaoBoxIndex);
        oStream.UnMarshal(m_oHpInfo);
        oStream.UnMarshal(m_oSpInfo);
        oStream.UnMarshal(ref m_dwFightingGrade);
        oStream.UnMarshal(ref m_qwAccountID);
        return os;
    }
}
