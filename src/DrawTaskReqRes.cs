/*
 * Carries one ECliRetCode. It is ECRC_SUCCESS after construction and after Clear, and is
 * serialized through COctetsStream.
 */
using OBBENOR;

public class DrawTaskReqRes : CData
{
    public DrawTaskReqRes()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }
    public ECliRetCode m_eErrCode;


    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }


    public override CData CreateData() { return new DrawTaskReqRes(); }


    /// <summary>
    /// Copies by a round trip through a new COctetsStream, so the copy gets the same code that
    /// Marshal writes.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oStream = new COctetsStream();
        CData pData = CreateData();
        oStream.Marshal(this);
        oStream.UnMarshal(pData);
        return pData;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        // The enum goes through the stream's own overload, and UnMarshal reads it back by ref in
        // the same single position.
        oStream.Marshal(m_eErrCode);
        return os;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_eErrCode);
        return os;
    }
}
