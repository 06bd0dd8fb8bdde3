/*
 * Describes one collection as a CData record: its identifier, name and member count, plus the
 * leader's name, level, VIP level, head image and guild. Marshal and UnMarshal walk the eight
 * fields in one shared order, and Clone copies the record by writing it to a new COctetsStream and
 * reading it into a fresh instance from CreateData.
 */
using System;
using OBBENOR;

public class CollectionInfo : CData 
{
    public ulong m_qwCollectionID;
    public string m_strCollectionName;
    public byte   m_btMemberCount;
    public string m_strLeaderName;
    public UInt16 m_wLeaderLevel;
    public byte   m_btLeaderVipLevel;
    public UInt32 m_dwLeaderHeadImageID;
    public ulong  m_qwLeaderGuildID;
    /// <summary>
    /// Constructor and Clear set the same zero and empty-string values and should be kept in step.
    /// </summary>
    public CollectionInfo()
    {
        m_qwCollectionID = 0UL;
        m_strCollectionName = string.Empty; 
        m_btMemberCount = 0; 
        m_strLeaderName = string.Empty; 
        m_wLeaderLevel = 0; 
        m_btLeaderVipLevel = 0; 
        m_dwLeaderHeadImageID = 0;
        m_qwLeaderGuildID = 0UL;
    }

    public override void Clear()
    {
        m_qwCollectionID = 0UL;
        m_strCollectionName = string.Empty; 
        m_btMemberCount = 0; 
        m_strLeaderName = string.Empty; 
        m_wLeaderLevel = 0; 
        m_btLeaderVipLevel = 0; 
        m_dwLeaderHeadImageID = 0;
        m_qwLeaderGuildID = 0UL;
    }

    public override CData CreateData()
    {
        return new CollectionInfo();
    }

    /// <summary>
    /// Fields left out of Marshal would be lost in the clone, because the copy travels only through
    /// the stream.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oCStream = new COctetsStream();
        CData oCollectionInfo = this.CreateData();
        oCStream.Marshal(this);
        oCStream.UnMarshal(oCollectionInfo);
        return oCollectionInfo;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        oCStream.Marshal(m_qwCollectionID);
        oCStream.Marshal(m_strCollectionName);
        // The member count is a byte, so it can only carry values from 0 to 255.
        oCStream.Marshal(m_btMemberCount);
        oCStream.Marshal(m_strLeaderName);
        oCStream.Marshal(m_wLeaderLevel);
        oCStream.Marshal(m_btLeaderVipLevel);
        oCStream.Marshal(m_dwLeaderHeadImageID);
        oCStream.Marshal(m_qwLeaderGuildID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oCStream = (COctetsStream)os;
        // The two string reads must stay in write order; swapping them would swap the collection
        // name and the leader name.
        oCStream.UnMarshal(ref m_qwCollectionID);
        oCStream.UnMarshal(ref m_strCollectionName);
        oCStream.UnMarshal(ref m_btMemberCount);
        oCStream.UnMarshal(ref m_strLeaderName);
        oCStream.UnMarshal(ref m_wLeaderLevel);
        oCStream.UnMarshal(ref m_btLeaderVipLevel);
        oCStream.UnMarshal(ref m_dwLeaderHeadImageID);
        oCStream.UnMarshal(ref m_qwLeaderGuildID);
        return os;
    }
}
