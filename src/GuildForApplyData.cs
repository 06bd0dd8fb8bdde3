/*
 * Serializes a listing row for one guild: a 64-bit ID, name and ad strings, five uint values
 * (member count, member limit, minimum member level, icon and level), an access-type enum and the
 * m_bApplied flag. Marshal and UnMarshal walk the ten fields in one fixed order, and Clone relies
 * on that symmetry to make its copy. By default, access is EGAT_NEED_APPROVE and every number is
 * zero.
 */
using OBBENOR;

public class GuildForApplyData : CData
{
    public ulong m_qwID;
    public string m_strName;
    public string m_strAd;
    public uint m_dwMemberCount;
    public uint m_dwMemberCountLimit;
    public uint m_dwMinMemberLevel;
    public uint m_dwIconID;
    public uint m_dwLevel;
    public EGuildAccessType m_eAccessType;
    public bool m_bApplied;

    public GuildForApplyData()
    {
        m_qwID = 0;
        m_strName = string.Empty;
        m_strAd = string.Empty;
        m_dwMemberCount = 0;
        m_dwMemberCountLimit = 0;
        m_dwMinMemberLevel = 0;
        m_dwIconID = 0;
        m_dwLevel = 0;
        m_eAccessType = EGuildAccessType.EGAT_NEED_APPROVE;
        m_bApplied = false;
    }

    public override void Clear()
    {
        m_qwID = 0;
        m_strName = string.Empty;
        m_strAd = string.Empty;
        m_dwMemberCount = 0;
        m_dwMemberCountLimit = 0;
        m_dwMinMemberLevel = 0;
        m_dwIconID = 0;
        m_dwLevel = 0;
        // This mirrors the constructor, so a cleared instance matches a new one, including the
        // EGAT_NEED_APPROVE access default.
        m_eAccessType = EGuildAccessType.EGAT_NEED_APPROVE;
        m_bApplied = false;
    }

    public override CData CreateData()
    {
        return new GuildForApplyData();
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

        os.Marshal(m_qwID);
        cos.Marshal(m_strName);
        cos.Marshal(m_strAd);
        os.Marshal(m_dwMemberCount);
        os.Marshal(m_dwMemberCountLimit);
        os.Marshal(m_dwMinMemberLevel);
        os.Marshal(m_dwIconID);
        os.Marshal(m_dwLevel);
        // The access type is the only enum here and goes through the concrete stream. It is the
        // ninth of the ten fields, just before m_bApplied.
        cos.Marshal(m_eAccessType);
        os.Marshal(m_bApplied);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        os.UnMarshal(ref m_qwID);
        os.UnMarshal(ref m_strName);
        os.UnMarshal(ref m_strAd);
        os.UnMarshal(ref m_dwMemberCount);
        os.UnMarshal(ref m_dwMemberCountLimit);
        os.UnMarshal(ref m_dwMinMemberLevel);
        os.UnMarshal(ref m_dwIconID);
        os.UnMarshal(ref m_dwLevel);
        // Reading the enum also needs the concrete stream. The cast at the top throws
        // InvalidCastException if a different IOctetsStream implementation is passed.
        cos.UnMarshal(ref m_eAccessType);
        os.UnMarshal(ref m_bApplied);

        return os;
    }

}
