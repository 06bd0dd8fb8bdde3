/*
 * Carries a single task ID as a CData that can be reset, copied and serialized through
 * COctetsStream.
 */
using OBBENOR;

public class DrawTaskReqArg : CData
{
    public DrawTaskReqArg()
    {
        m_wTaskID = 0;
    }
    public ushort m_wTaskID;


    public override void Clear()
    {
        m_wTaskID = 0;
    }


    public override CData CreateData() { return new DrawTaskReqArg(); }


    /// <summary>
    /// Copies by a round trip through a new stream: Marshal writes m_wTaskID and UnMarshal reads it
    /// into a fresh instance.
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
        // The cast throws InvalidCastException for any stream that is not a COctetsStream.
        COctetsStream oStream = (COctetsStream)os;
        oStream.Marshal(m_wTaskID);
        return os;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_wTaskID);
        return os;
    }
}
