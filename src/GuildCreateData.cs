/*
 * Packs the inputs for creating a guild: a name, an icon ID, an advertisement text and a notice
 * text. The fields are written in that order and read back in the same order. After construction
 * or Clear, the three strings are string.Empty rather than null.
 */
using OBBENOR;

public class GuildCreateData : CData
{
    public string m_strGuildName;
    public uint m_dwIconID;
    public string m_strGuildAd;
    public string m_strGuildNotice;

    public GuildCreateData()
    {
        m_strGuildName = string.Empty;
        m_dwIconID = 0;
        m_strGuildAd = string.Empty;
        m_strGuildNotice = string.Empty;
    }

    public override void Clear()
    {
        m_strGuildName = string.Empty;
        m_dwIconID = 0;
        m_strGuildAd = string.Empty;
        m_strGuildNotice = string.Empty;
    }

    public override CData CreateData()
    {
        return new GuildCreateData();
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

        cos.Marshal(m_strGuildName);
        // The icon ID sits between the name and the ad in the stream. Any new field must go at the
        // same position in UnMarshal, or every later string is read from the wrong place.
        os.Marshal(m_dwIconID);
        cos.Marshal(m_strGuildAd);
        cos.Marshal(m_strGuildNotice);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        os.UnMarshal(ref m_strGuildName);
        os.UnMarshal(ref m_dwIconID);
        os.UnMarshal(ref m_strGuildAd);
        os.UnMarshal(ref m_strGuildNotice);

        return os;
    }

}
