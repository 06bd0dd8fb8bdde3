/*
 * Carries the account identifier, name, level and head image of one invite entry as a CData
 * record. Marshal and UnMarshal handle the four fields in the same order, and Clone copies the
 * record through a new COctetsStream into an instance from CreateData.
 */
using System;
using OBBENOR;

public class CollectionInviteInfo : CData 
{
    public ulong               m_qwAccountID;
    public string              m_strAccountName;
    public UInt16              m_wLevel;
    public UInt32              m_dwHeadImageID;
    public CollectionInviteInfo()
    {
        m_qwAccountID = 0UL;
        m_strAccountName = string.Empty;
        m_wLevel = 0;
        m_dwHeadImageID = 0;
    }

    public override void Clear()
    {
        m_qwAccountID = 0UL;
        m_strAccountName = string.Empty;
        m_wLevel = 0;
        m_dwHeadImageID = 0;
    }

    public override CData CreateData()
    {
        return new CollectionInviteInfo();
    }

    /// <summary>
    /// Makes a copy by serializing this object and reading the bytes into a new instance, so only
    /// marshalled fields are copied.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oCStream = new COctetsStream();
        CData oCollectionInviteInfo = this.CreateData();
        oCStream.Marshal(this);
        oCStream.UnMarshal(oCollectionInviteInfo);
        return oCollectionInviteInfo;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        oCStream.Marshal(m_qwAccountID);
        oCStream.Marshal(m_strAccountName);
        oCStream.Marshal(m_wLevel);
        oCStream.Marshal(m_dwHeadImageID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        // Read order must match the order Marshal writes, or values land in the wrong fields.
        oCStream.UnMarshal(ref m_qwAccountID);
        oCStream.UnMarshal(ref m_strAccountName);
        oCStream.UnMarshal(ref m_wLevel);
        oCStream.UnMarshal(ref m_dwHeadImageID);
        return os;
    }
}
