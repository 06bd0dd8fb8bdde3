/*
 * A configuration row that maps one item id to a drop id, serialized as the item id and then the
 * drop id. Clear zeroes both fields, which matches a new instance. Clone copies the row with a
 * Marshal and UnMarshal round trip through a fresh stream.
 */
using OBBENOR;

public class ItemExchangeCfg : CData
{
    public uint m_dwItemID;
    public uint m_dwDropID;

    public ItemExchangeCfg()
    {
        m_dwItemID = 0;
        m_dwDropID = 0;
    }

    public override void Clear()
    {
        m_dwItemID = 0;
        m_dwDropID = 0;
    }

    public override CData CreateData()
    {
        return new ItemExchangeCfg();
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
        os.Marshal(m_dwDropID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;
        os.UnMarshal(ref m_dwItemID);
        os.UnMarshal(ref m_dwDropID);
        return os;
    }
}
