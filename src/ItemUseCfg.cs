/*
 * Configures how one item is used with an item id, an EItemUseType and a numeric value, serialized
 * in that order, with the enum going through the COctetsStream overload. A new or cleared instance
 * has id 0, EIUT_NONE and value 0. Clone copies by writing to a fresh stream and reading the data
 * back into a CreateData instance.
 */
using OBBENOR;

public class ItemUseCfg : CData
{
    public uint m_dwItemID;
    public EItemUseType m_eUseType;
    /// <summary>
    /// The value is stored as given; this class neither interprets it nor checks it against
    /// m_eUseType.
    /// </summary>
    public uint m_dwNumerical;

    public ItemUseCfg()
    {
        m_dwItemID = 0;
        m_eUseType = EItemUseType.EIUT_NONE;
        m_dwNumerical = 0;
    }

    public override void Clear()
    {
        m_dwItemID = 0;
        m_eUseType = EItemUseType.EIUT_NONE;
        m_dwNumerical = 0;
    }

    public override CData CreateData()
    {
        return new ItemUseCfg();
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
        cos.Marshal(m_eUseType);
        os.Marshal(m_dwNumerical);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;
        os.UnMarshal(ref m_dwItemID);
        cos.UnMarshal(ref m_eUseType);
        os.UnMarshal(ref m_dwNumerical);
        return os;
    }
}
