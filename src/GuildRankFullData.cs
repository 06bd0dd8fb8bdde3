/*
 * Holds one row of a guild ranking: guild ID, name, icon, member limit, leader name, rank, member
 * count and ad. Marshal writes these eight fields in that order, UnMarshal reads them in the same
 * order, and Clone copies by a round trip through both. By default numbers are zero and strings
 * are empty.
 */
using OBBENOR;

public class GuildRankFullData : CData
{
    public ulong m_qwGuildID;
    public string m_strGuildName;
    public uint m_dwIconID;
    public uint m_dwMemberCountLimit;
    public string m_strLeaderName;
    public uint m_dwRank;
    public uint m_dwMemberCount;
    public string m_strAd;

    public GuildRankFullData()
    {
        m_qwGuildID = 0;
        m_strGuildName = string.Empty;
        m_dwIconID = 0;
        m_dwMemberCountLimit = 0;
        m_strLeaderName = string.Empty;
        m_dwRank = 0;
        m_dwMemberCount = 0;
        m_strAd = string.Empty;
    }

    public override void Clear()
    {
        m_qwGuildID = 0;
        m_strGuildName = string.Empty;
        m_dwIconID = 0;
        m_dwMemberCountLimit = 0;
        m_strLeaderName = string.Empty;
        m_dwRank = 0;
        m_dwMemberCount = 0;
        m_strAd = string.Empty;
    }

    public override CData CreateData()
    {
        return new GuildRankFullData();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal((CData)this);
        os.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        os.Marshal(m_qwGuildID);
        cos.Marshal(m_strGuildName);
        os.Marshal(m_dwIconID);
        // The member limit travels before the leader name, while the member count comes after the
        // rank, so the two counts are not adjacent in the stream. When adding fields, keep
        // UnMarshal's order matching this sequence exactly.
        os.Marshal(m_dwMemberCountLimit);
        cos.Marshal(m_strLeaderName);
        os.Marshal(m_dwRank);
        os.Marshal(m_dwMemberCount);
        cos.Marshal(m_strAd);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        os.UnMarshal(ref m_qwGuildID);
        os.UnMarshal(ref m_strGuildName);
        os.UnMarshal(ref m_dwIconID);
        os.UnMarshal(ref m_dwMemberCountLimit);
        os.UnMarshal(ref m_strLeaderName);
        os.UnMarshal(ref m_dwRank);
        os.UnMarshal(ref m_dwMemberCount);
        os.UnMarshal(ref m_strAd);

        return os;
    }

}
