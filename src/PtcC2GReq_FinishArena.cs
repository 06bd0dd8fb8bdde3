/*
 * Defines message type 478, whose body is a single bool result written and read through
 * COctetsStream. Clear and the constructor both reset it to false, and Clone copies it by a round
 * trip through a scratch stream.
 */
using OBBENOR;

public class PtcC2GReq_FinishArena : CProtocol
{
    /// <summary>
    /// Kept equal to the literal passed to base(478); changing one without the other makes them
    /// disagree.
    /// </summary>
    public const uint PROTOCOL_TYPE = 478;

    public bool m_bResult;
    
    public PtcC2GReq_FinishArena()
        : base(478)
    {
        m_bResult = default(bool);
    }
    
    public override void Clear()
    {
        m_bResult = default(bool);
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_FinishArena();
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData Clone()
    {
        COctetsStream oKStream = new COctetsStream();
        CData poData = CreateData();
        oKStream.Marshal(this);
        oKStream.UnMarshal(poData);
        return poData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;

        oKStream.Marshal(m_bResult);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;

        oKStream.UnMarshal(ref m_bResult);
        return os;
    }
}
