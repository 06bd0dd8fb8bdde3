/*
 * Describes one account as shown in friend-related lists: ID, name, icon, level, fighting grade,
 * guild name, online flag and logout time. Construction and Clear reset every field to zero, false
 * or string.Empty, so the strings are never null before a read. Marshal writes the eight fields in
 * declaration order and UnMarshal reads them in that same order. Clone relies on that match when
 * it round-trips through a new stream. GetAppliersRes and GetBlackAccountsRes use it as their list
 * element type.
 */
using System;

using OBBENOR;

public class ClientFriendNode : CData
{
    public UInt64 m_qwAccountID;
    public string m_strName;
    public UInt32 m_dwIconID;
    public UInt16 m_wLevel;
    public UInt32 m_dwFightingGrade;
    public string m_strGuildName;
    public bool m_bOnline;
    public UInt32 m_dwLogoutTime;

    public ClientFriendNode()
    {
        m_qwAccountID = 0;
        m_strName = string.Empty;
        m_dwIconID = 0;
        m_wLevel = 0;
        m_dwFightingGrade = 0;
        m_strGuildName = string.Empty;
        m_bOnline = false;
        m_dwLogoutTime = 0;
    }

    public override void Clear()
    {
        m_qwAccountID = 0;
        m_strName = string.Empty;
        m_dwIconID = 0;
        m_wLevel = 0;
        m_dwFightingGrade = 0;
        m_strGuildName = string.Empty;
        m_bOnline = false;
        m_dwLogoutTime = 0;
    }

    public override CData CreateData()
    {
        return new ClientFriendNode();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cl = CreateData();

        os.Marshal(this);
        os.UnMarshal(cl);
        return cl;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.Marshal(m_qwAccountID);
        cos.Marshal(m_strName);
        cos.Marshal(m_dwIconID);
        cos.Marshal(m_wLevel);
        cos.Marshal(m_dwFightingGrade);
        cos.Marshal(m_strGuildName);
        cos.Marshal(m_bOnline);
        cos.Marshal(m_dwLogoutTime);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        // Each ref read overwrites its field in place. The field types (64-bit ID, 16-bit level,
        // 32-bit values) must match what the writer used, or every later field is misread.
        cos.UnMarshal(ref m_qwAccountID);
        cos.UnMarshal(ref m_strName);
        cos.UnMarshal(ref m_dwIconID);
        cos.UnMarshal(ref m_wLevel);
        cos.UnMarshal(ref m_dwFightingGrade);
        cos.UnMarshal(ref m_strGuildName);
        cos.UnMarshal(ref m_bOnline);
        cos.UnMarshal(ref m_dwLogoutTime);
        return os;
    }
}
