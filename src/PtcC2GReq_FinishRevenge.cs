/*
 * Defines message type 412, carrying one bool result. It matches PtcC2GReq_FinishArena field for
 * field and differs only in its type number, so the two are told apart on the wire by that number.
 */
using OBBENOR;

public class PtcC2GReq_FinishRevenge : CProtocol
{
    /// <summary>
    /// Must stay equal to the value given to base(412) in the constructor.
    /// </summary>
    public const uint PROTOCOL_TYPE = 412;

    public bool m_bResult;
    
    public PtcC2GReq_FinishRevenge()
        : base(412)
    {
        m_bResult = default(bool);
    }
    
    public override void Clear()
    {
        m_bResult = default(bool);
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_FinishRevenge();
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
