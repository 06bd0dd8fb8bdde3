/*
 * Describes one entry in a guild message log: a uint time, the acting member's name and title, the
 * message type, a construct type, a guild experience amount and a target name. All seven fields
 * are written and read in one fixed order whatever the value of m_eMsgType, and Clone copies
 * through that pair. The defaults are EGMT_GUILD_ENTER, EGTT_INVALID, ECCT_NORMAL, zeros and empty
 * strings.
 */
using OBBENOR;

public class GuildMsg : CData
{
    public uint m_dwTime;
    public string m_strMemberName;
    public EGuildMsgType m_eMsgType;
    public EGuildTitleType m_eMemberTitle;
    public EGuildConstructType m_eConstructType;
    public uint m_dwGuildExp;
    public string m_strTargetName;

    public GuildMsg()
    {
        m_dwTime = 0;
        m_strMemberName = string.Empty;
        m_eMsgType = EGuildMsgType.EGMT_GUILD_ENTER;
        m_eMemberTitle = EGuildTitleType.EGTT_INVALID;
        m_eConstructType = EGuildConstructType.ECCT_NORMAL;
        m_dwGuildExp = 0;
        m_strTargetName = string.Empty;
    }

    public override void Clear()
    {
        m_dwTime = 0;
        m_strMemberName = string.Empty;
        m_eMsgType = EGuildMsgType.EGMT_GUILD_ENTER;
        m_eMemberTitle = EGuildTitleType.EGTT_INVALID;
        m_eConstructType = EGuildConstructType.ECCT_NORMAL;
        m_dwGuildExp = 0;
        m_strTargetName = string.Empty;
    }

    public override CData CreateData()
    {
        return new GuildMsg();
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

        os.Marshal(m_dwTime);
        cos.Marshal(m_strMemberName);
        // Three enums sit back to back here: message type, member title, then construct type.
        // Reordering them on only one side would load each value into the wrong field.
        cos.Marshal(m_eMsgType);
        cos.Marshal(m_eMemberTitle);
        cos.Marshal(m_eConstructType);
        os.Marshal(m_dwGuildExp);
        cos.Marshal(m_strTargetName);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        os.UnMarshal(ref m_dwTime);
        os.UnMarshal(ref m_strMemberName);
        cos.UnMarshal(ref m_eMsgType);
        cos.UnMarshal(ref m_eMemberTitle);
        cos.UnMarshal(ref m_eConstructType);
        os.UnMarshal(ref m_dwGuildExp);
        os.UnMarshal(ref m_strTargetName);

        return os;
    }

}
