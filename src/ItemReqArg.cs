/*
 * A request argument that names a single item type and serializes only that enum; the value is
 * ITEMTYPE_NONE both when the object is built and after Clear.
 */
using OBBENOR;

public class ItemReqArg : CData
{
    public EItemType m_eItemType;

    public ItemReqArg()
    {
        m_eItemType = EItemType.ITEMTYPE_NONE;
    }

    public override void Clear()
    {
        m_eItemType = EItemType.ITEMTYPE_NONE;
    }

    public override CData CreateData()
    {
        return new ItemReqArg();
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
        // Enum fields need the COctetsStream overload, so the cast on the line above is required,
        // and a stream of another IOctetsStream type fails there with InvalidCastException.
        cos.Marshal(m_eItemType);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;
        cos.UnMarshal(ref m_eItemType);
        return os;
    }
}
