/*
 * Wraps a SortedDictionary from uint keys to ItemDBData records as one serializable unit and
 * passes the whole map to COctetsStream in both directions; Clear empties the same dictionary
 * instead of replacing it.
 */
using System.Collections.Generic;
using OBBENOR;

public class ItemTypeDBData : CData
{
    /// <summary>
    /// SortedDictionary enumerates in ascending key order, and nothing in this class requires a key
    /// to equal the m_dwItemID of its value.
    /// </summary>
    public SortedDictionary<uint, ItemDBData> m_oItems;

    public ItemTypeDBData()
    {
        m_oItems = new SortedDictionary<uint, ItemDBData>();
    }

    public override void Clear()
    {
        m_oItems.Clear();
    }

    public override CData CreateData()
    {
        return new ItemTypeDBData();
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
        cos.Marshal(m_oItems);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;
        cos.UnMarshal(m_oItems);
        return os;
    }
}
