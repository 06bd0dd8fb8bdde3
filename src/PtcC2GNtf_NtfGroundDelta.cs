/*
 * Message carrying one unit ID and a FloatVector3 offset of the ground relative to the original
 * map surface, per the field comment. The ID is written before the vector and UnMarshal reads them
 * in the same order; Clone copies through a fresh COctetsStream.
 */
using OBBENOR;
using GameCore;

public class PtcC2GNtf_NtfGroundDelta : OBBENOR.CProtocol
{

    /// <summary>
    /// PROTOCOL_TYPE 128 is handed to the base constructor to tag every instance.
    /// </summary>
    public PtcC2GNtf_NtfGroundDelta() : base(PROTOCOL_TYPE)
    {
        m_dwUnitID = 0;
        m_oGroundDelta = new FloatVector3();
    }
    public override void Clear()
    {
        m_dwUnitID = 0;
        // The vector is cleared in place rather than replaced.
        m_oGroundDelta.Clear();
    }
    public override CData CreateData()
    {
        return new PtcC2GNtf_NtfGroundDelta();
    }
    public override CData Clone()
    {
        COctetsStream s = new COctetsStream();
        CData n = CreateData();

        s.Marshal(this);
        s.UnMarshal(n);
        return n;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        os.Marshal(m_dwUnitID);
        s.Marshal(m_oGroundDelta);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        os.UnMarshal(ref m_dwUnitID);
        s.UnMarshal(m_oGroundDelta);
        return os;
    }
    public const uint PROTOCOL_TYPE = 128;
    public uint m_dwUnitID;  //单位ID
    public FloatVector3 m_oGroundDelta;  //地面相对原始地图地表的偏移
}
