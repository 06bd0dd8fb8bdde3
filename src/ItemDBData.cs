/*
 * Pairs an item id with a held count as the stored record for one item, writing and reading the id
 * before the count; ItemTypeDBData keeps these records as the values of its map.
 */
using OBBENOR;

public class ItemDBData : CData
{
    public uint m_dwItemID;
    /// <summary>
    /// As an unsigned 32-bit value, the count ranges from 0 to 4294967295 and cannot hold a
    /// negative number.
    /// </summary>
    public uint m_dwItemNum;

    public ItemDBData()
    {
        m_dwItemID = 0;
        m_dwItemNum = 0;
    }

    public override void Clear()
    {
        m_dwItemID = 0;
        m_dwItemNum = 0;
    }

    public override CData CreateData()
    {
        return new ItemDBData();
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
        os.Marshal(m_dwItemNum);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;
        os.UnMarshal(ref m_dwItemID);
        os.UnMarshal(ref m_dwItemNum);
        return os;
    }
}
