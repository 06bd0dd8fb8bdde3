/*
 * Records one construct entry: a time value, the member's name, the construct type, the member's
 * title and a guild experience amount. Marshal and UnMarshal handle the five fields in one shared
 * order, and Clone copies the entry through a new COctetsStream into an instance from CreateData.
 */
using System;
using OBBENOR;

public class ConstructMsg : CData 
{
    public UInt32               m_dwTime;
    public string               m_strMemberName;
    public EGuildConstructType  m_eConstructType;
    public EGuildTitleType      m_eMemberTitle;
    public UInt32               m_dwGuildExp;
    /// <summary>
    /// The enum fields default to ECCT_NORMAL and EGTT_INVALID rather than to zero by name, and
    /// Clear repeats these defaults so a reset entry matches a new one.
    /// </summary>
    public ConstructMsg()
    {
        m_dwTime = 0;
        m_strMemberName = string.Empty;
        m_eConstructType = EGuildConstructType.ECCT_NORMAL;
        m_eMemberTitle = EGuildTitleType.EGTT_INVALID;
        m_dwGuildExp = 0;
    }

    public override void Clear()
    {
        m_dwTime = 0;
        m_strMemberName = string.Empty;
        m_eConstructType = EGuildConstructType.ECCT_NORMAL;
        m_eMemberTitle = EGuildTitleType.EGTT_INVALID;
        m_dwGuildExp = 0;
    }

    public override CData CreateData()
    {
        return new ConstructMsg();
    }

    public override CData Clone()
    {
        COctetsStream oCStream = new COctetsStream();
        CData oConstructMsg = this.CreateData();
        oCStream.Marshal(this);
        oCStream.UnMarshal(oConstructMsg);
        return oConstructMsg;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        oCStream.Marshal(m_dwTime);
        oCStream.Marshal(m_strMemberName);
        // The two enum values go through the stream's own overloads, so their encoding depends on
        // COctetsStream.
        oCStream.Marshal(m_eConstructType);
        oCStream.Marshal(m_eMemberTitle);
        oCStream.Marshal(m_dwGuildExp);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        // Reads follow the write order; changing one list without the other misreads every later
        // field.
        oCStream.UnMarshal(ref m_dwTime);
        oCStream.UnMarshal(ref m_strMemberName);
        oCStream.UnMarshal(ref m_eConstructType);
        oCStream.UnMarshal(ref m_eMemberTitle);
        oCStream.UnMarshal(ref m_dwGuildExp);
        return os;
    }
}
