/*
 * Serializes one guild member as shown to the client: account ID, title, contribution, name,
 * level, icon, VIP level as a byte, member state and logout time. By default the title is
 * EGTT_INVALID and the state is EGMS_OFFLINE, with numbers zeroed and the name empty. The nine
 * fields travel in one fixed order, and Clone copies by marshaling and unmarshaling through that
 * order.
 */
using OBBENOR;

public class GuildMemberClientData : CData
{
    public ulong m_qwAccountID;
    public EGuildTitleType m_eTitle;
    public uint m_dwContribution;
    public string m_strName;
    public uint m_dwLevel;
    public uint m_dwIcon;
    public byte m_btVipLevel;
    public EGuildMemberState m_eMemberState;
    public uint m_dwLogoutTime;

    public GuildMemberClientData()
    {
        m_qwAccountID = 0;
        m_eTitle = EGuildTitleType.EGTT_INVALID;
        m_dwContribution = 0;
        m_strName = string.Empty;
        m_dwLevel = 0;
        m_dwIcon = 0;
        m_btVipLevel = 0;
        m_eMemberState = EGuildMemberState.EGMS_OFFLINE;
        m_dwLogoutTime = 0;
    }

    public override void Clear()
    {
        m_qwAccountID = 0;
        m_eTitle = EGuildTitleType.EGTT_INVALID;
        m_dwContribution = 0;
        m_strName = string.Empty;
        m_dwLevel = 0;
        m_dwIcon = 0;
        m_btVipLevel = 0;
        m_eMemberState = EGuildMemberState.EGMS_OFFLINE;
        m_dwLogoutTime = 0;
    }

    public override CData CreateData()
    {
        return new GuildMemberClientData();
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

        os.Marshal(m_qwAccountID);
        // Title and member state are the two enums and go through the concrete stream. The cast
        // above throws InvalidCastException for any other IOctetsStream.
        cos.Marshal(m_eTitle);
        os.Marshal(m_dwContribution);
        cos.Marshal(m_strName);
        os.Marshal(m_dwLevel);
        os.Marshal(m_dwIcon);
        // m_btVipLevel is a byte, so the byte overload is used and a VIP level above 255 cannot be
        // held in this field.
        os.Marshal(m_btVipLevel);
        cos.Marshal(m_eMemberState);
        os.Marshal(m_dwLogoutTime);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        os.UnMarshal(ref m_qwAccountID);
        cos.UnMarshal(ref m_eTitle);
        os.UnMarshal(ref m_dwContribution);
        os.UnMarshal(ref m_strName);
        os.UnMarshal(ref m_dwLevel);
        os.UnMarshal(ref m_dwIcon);
        os.UnMarshal(ref m_btVipLevel);
        cos.UnMarshal(ref m_eMemberState);
        os.UnMarshal(ref m_dwLogoutTime);

        return os;
    }

}
