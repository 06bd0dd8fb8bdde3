/*
 * Holds one row of a guild-level table: the level as a ushort, an experience cap, a member limit
 * and a special shop item value, all zero by default. Marshal and UnMarshal handle the four fields
 * in the same order, and Clone depends on that for its round-trip copy.
 */
using OBBENOR;

public class GuildLevelConfig : CData
{
    public ushort m_wLevel;
    public uint m_dwMaxExp;
    public uint m_dwMemberCountLimit;
    public uint m_dwSpecialShopItem;

    public GuildLevelConfig()
    {
        m_wLevel = 0;
        m_dwMaxExp = 0;
        m_dwMemberCountLimit = 0;
        m_dwSpecialShopItem = 0;
    }

    public override void Clear()
    {
        m_wLevel = 0;
        m_dwMaxExp = 0;
        m_dwMemberCountLimit = 0;
        m_dwSpecialShopItem = 0;
    }

    public override CData CreateData()
    {
        return new GuildLevelConfig();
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

        // m_wLevel is a ushort while the other three fields are uint, so each call picks its
        // overload by type. Retyping any field changes the encoded row on both ends.
        os.Marshal(m_wLevel);
        os.Marshal(m_dwMaxExp);
        os.Marshal(m_dwMemberCountLimit);
        os.Marshal(m_dwSpecialShopItem);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        os.UnMarshal(ref m_wLevel);
        os.UnMarshal(ref m_dwMaxExp);
        os.UnMarshal(ref m_dwMemberCountLimit);
        os.UnMarshal(ref m_dwSpecialShopItem);

        return os;
    }

}
