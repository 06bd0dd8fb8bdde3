/*
 * Holds two parallel sets of restriction data for an account, one for login and one for talk, each
 * with a flag, three UInt32 time values, a description and a text for the user. Marshal writes the
 * twelve fields in a fixed order and UnMarshal reads them back in that same order. The two lists
 * must change together, or every later field is read into the wrong slot. Clone copies an instance
 * by running it through a fresh COctetsStream and reading the bytes into a new object from
 * CreateData.
 */
using System;
using OBBENOR;

public class AccountGMInfo : CData
{
    // login
    public bool m_bForbidLogin;
    public UInt32 m_dwForbidLoginStartTime;
    public UInt32 m_dwForbidLoginLastTime;
    public UInt32 m_dwForbidLoginEndTime;
    public string m_strLoginDesc;
    public string m_strLoginNotifyToUser;

    // talk
    public bool m_bForbidTalk;
    public UInt32 m_dwForbidTalkStartTime;
    public UInt32 m_dwForbidTalkLastTime;
    public UInt32 m_dwForbidTalkEndTime;
    public string m_strTalkDesc;
    public string m_strTalkNotifyToUser;

    /// <summary>
    /// The constructor and Clear set the same defaults (flags false, times zero, strings empty
    /// rather than null), so a fresh object and a cleared one marshal identically.
    /// </summary>
    public AccountGMInfo()
    {
        m_bForbidLogin = false;
        m_dwForbidLoginStartTime = 0;
        m_dwForbidLoginLastTime = 0;
        m_dwForbidLoginEndTime = 0;
        m_strLoginDesc = string.Empty;
        m_strLoginNotifyToUser = string.Empty;
        m_bForbidTalk = false;
        m_dwForbidTalkStartTime = 0;
        m_dwForbidTalkLastTime = 0;
        m_dwForbidTalkEndTime = 0;
        m_strTalkDesc = string.Empty;
        m_strTalkNotifyToUser = string.Empty;
    }

    public override void Clear()
    {
        m_bForbidLogin = false;
        m_dwForbidLoginStartTime = 0;
        m_dwForbidLoginLastTime = 0;
        m_dwForbidLoginEndTime = 0;
        m_strLoginDesc = string.Empty;
        m_strLoginNotifyToUser = string.Empty;
        m_bForbidTalk = false;
        m_dwForbidTalkStartTime = 0;
        m_dwForbidTalkLastTime = 0;
        m_dwForbidTalkEndTime = 0;
        m_strTalkDesc = string.Empty;
        m_strTalkNotifyToUser = string.Empty;
    }

    public override CData CreateData()
    {
        return new AccountGMInfo();
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData packet = this.CreateData();
        stream.Marshal(this);
        stream.UnMarshal(packet);
        return packet;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The stream must be a COctetsStream; any other IOctetsStream makes the as-cast yield null
        // and the next call throw.
        COctetsStream stream = os as COctetsStream;
        stream.Marshal(m_bForbidLogin);
        stream.Marshal(m_dwForbidLoginStartTime);
        stream.Marshal(m_dwForbidLoginLastTime);
        stream.Marshal(m_dwForbidLoginEndTime);
        stream.Marshal(m_strLoginDesc);
        stream.Marshal(m_strLoginNotifyToUser);
        stream.Marshal(m_bForbidTalk);
        stream.Marshal(m_dwForbidTalkStartTime);
        stream.Marshal(m_dwForbidTalkLastTime);
        stream.Marshal(m_dwForbidTalkEndTime);
        stream.Marshal(m_strTalkDesc);
        stream.Marshal(m_strTalkNotifyToUser);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = os as COctetsStream;
        // Reads must mirror Marshal exactly, login block first and then talk block, because the
        // stream carries only values in sequence with no field names.
        stream.UnMarshal(ref m_bForbidLogin);
        stream.UnMarshal(ref m_dwForbidLoginStartTime);
        stream.UnMarshal(ref m_dwForbidLoginLastTime);
        stream.UnMarshal(ref m_dwForbidLoginEndTime);
        stream.UnMarshal(ref m_strLoginDesc);
        stream.UnMarshal(ref m_strLoginNotifyToUser);
        stream.UnMarshal(ref m_bForbidTalk);
        stream.UnMarshal(ref m_dwForbidTalkStartTime);
        stream.UnMarshal(ref m_dwForbidTalkLastTime);
        stream.UnMarshal(ref m_dwForbidTalkEndTime);
        stream.UnMarshal(ref m_strTalkDesc);
        stream.UnMarshal(ref m_strTalkNotifyToUser);
        return os;
    }
}
