/*
 * Result of an item request: an error code plus an ItemTypeDBData that holds item records keyed by
 * uint. Marshal writes the code before the nested object. UnMarshal reads them back in that order
 * into the nested instance that already exists.
 */
using OBBENOR;

public class ItemReqRes : CData
{
    public ECliRetCode m_eErrCode;
    public ItemTypeDBData m_oItemTypeDBData;

    public ItemReqRes()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        // The nested object is created only here, and Clear and UnMarshal both reuse it rather
        // than replace it.
        m_oItemTypeDBData = new ItemTypeDBData();
    }

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_oItemTypeDBData.Clear();
    }

    public override CData CreateData()
    {
        return new ItemReqRes();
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
        cos.Marshal(m_eErrCode);
        // Casting to CData makes the compiler choose the CData overload of COctetsStream.Marshal
        // for the nested object.
        cos.Marshal((CData)m_oItemTypeDBData);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;
        cos.UnMarshal(ref m_eErrCode);
        cos.UnMarshal((CData)m_oItemTypeDBData);
        return os;
    }
}
