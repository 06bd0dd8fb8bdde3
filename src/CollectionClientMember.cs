/*
 * Holds one collection member's account, level, image, enemy-head, hero and guild values as a
 * CData record for the octets stream. Marshal writes the ten fields in a fixed order and UnMarshal
 * reads them back in that same order, so the two lists must change together. Clone copies the
 * object by passing it through a new COctetsStream into a fresh instance made by CreateData.
 */
using System;
using OBBENOR;

public class CollectionClientMember : CData 
{
    public ulong                        m_qwAccountID;
    public string                       m_strAccountName;
    public UInt16                       m_wLevel;
    public UInt32                       m_dwHeadImageID;
    public UInt32                       m_dwTotalEnemyHead;
    public UInt32                       m_dwDefendHeroID;
    public UInt16						m_wHeroKungfuLevel;
    public UInt16						m_wHeroLevel;
    public UInt16						m_wStarLevel;
    public ulong						m_qwGuildID;
    /// <summary>
    /// Sets every field to zero or an empty string, the same values Clear uses, so a cleared
    /// instance matches a new one.
    /// </summary>
    public CollectionClientMember()
    {
        m_qwAccountID = 0UL;
        m_strAccountName = string.Empty;
        m_wLevel = 0;
        m_dwHeadImageID = 0;
        m_dwTotalEnemyHead = 0;
        m_dwDefendHeroID = 0;
        m_wHeroKungfuLevel = 0;
        m_wHeroLevel = 0;
        m_wStarLevel = 0;
        m_qwGuildID = 0UL;
    }

    public override void Clear()
    {
        m_qwAccountID = 0UL;
        m_strAccountName = string.Empty;
        m_wLevel = 0;
        m_dwHeadImageID = 0;
        m_dwTotalEnemyHead = 0;
        m_dwDefendHeroID = 0;
        m_wHeroKungfuLevel = 0;
        m_wHeroLevel = 0;
        m_wStarLevel = 0;
        m_qwGuildID = 0UL;
    }

    public override CData CreateData()
    {
        return new CollectionClientMember();
    }

    /// <summary>
    /// The copy holds only what Marshal writes, so a field added to the class but not to Marshal
    /// and UnMarshal keeps its default in the clone.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oCStream = new COctetsStream();
        CData oCollectionClientMember = this.CreateData();
        oCStream.Marshal(this);
        oCStream.UnMarshal(oCollectionClientMember);
        return oCollectionClientMember;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException if the stream is any other IOctetsStream
        // implementation.
        COctetsStream oCStream = (COctetsStream)os;
        oCStream.Marshal(m_qwAccountID);
        oCStream.Marshal(m_strAccountName);
        oCStream.Marshal(m_wLevel);
        oCStream.Marshal(m_dwHeadImageID);
        oCStream.Marshal(m_dwTotalEnemyHead);
        oCStream.Marshal(m_dwDefendHeroID);
        oCStream.Marshal(m_wHeroKungfuLevel);
        oCStream.Marshal(m_wHeroLevel);
        oCStream.Marshal(m_wStarLevel);
        oCStream.Marshal(m_qwGuildID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        // Reads must follow the write order exactly; swapping two same-typed reads, such as the
        // three UInt16 hero values, puts values in the wrong fields with no error.
        oCStream.UnMarshal(ref m_qwAccountID);
        oCStream.UnMarshal(ref m_strAccountName);
        oCStream.UnMarshal(ref m_wLevel);
        oCStream.UnMarshal(ref m_dwHeadImageID);
        oCStream.UnMarshal(ref m_dwTotalEnemyHead);
        oCStream.UnMarshal(ref m_dwDefendHeroID);
        oCStream.UnMarshal(ref m_wHeroKungfuLevel);
        oCStream.UnMarshal(ref m_wHeroLevel);
        oCStream.UnMarshal(ref m_wStarLevel);
        oCStream.UnMarshal(ref m_qwGuildID);
        return os;
    }
}
