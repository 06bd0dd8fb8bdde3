/*
 * Describes one item change as an item id and an unsigned 16-bit delta, serialized in that order;
 * Clone copies it by writing to a fresh stream and reading the result back into a new instance.
 */
using System;
using OBBENOR;

public class ItemChangeInfo : CData
{
    public uint m_dwItemID;
    /// <summary>
    /// Being unsigned, the delta ranges from 0 to 65535 and carries no sign; PtcG2CNtf_ItemChange
    /// keeps these records in separate add and delete lists.
    /// </summary>
    public UInt16 m_wItemDelta;

    public ItemChangeInfo()
    {
        m_dwItemID = 0;
        m_wItemDelta = 0;
    }

    public override void Clear()
    {
        m_dwItemID = 0;
        m_wItemDelta = 0;
    }

    public override CData CreateData()
    {
        return new ItemChangeInfo();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData rt = CreateData();

        os.Marshal(this);
        os.UnMarshal(rt);
        return rt;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;
        os.Marshal(m_dwItemID);
        os.Marshal(m_wItemDelta);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;
        os.UnMarshal(ref m_dwItemID);
        os.UnMarshal(ref m_wItemDelta);
        return os;
    }
}
