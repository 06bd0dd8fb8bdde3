/*
 * Message mapping unit IDs to their PositionInfo, per the field comment, sent as one serialized
 * map under PROTOCOL_TYPE 127. Clone copies by round-tripping through a fresh COctetsStream.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcC2GNtf_SyncUnitPosition : OBBENOR.CProtocol
{

    public PtcC2GNtf_SyncUnitPosition() : base(PROTOCOL_TYPE)
    {
        // A SortedDictionary keeps unit IDs ascending and holds at most one entry per ID.
        m_oMapPositionInfo = new SortedDictionary<uint, PositionInfo>();
    }
    public override void Clear()
    {
        m_oMapPositionInfo.Clear();
    }
    public override CData CreateData()
    {
        return new PtcC2GNtf_SyncUnitPosition();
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
        // The map goes through the COctetsStream overload; a stream of another type leaves s null
        // and the call throws.
        COctetsStream s = os as COctetsStream;
        s.Marshal(m_oMapPositionInfo);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        s.UnMarshal(m_oMapPositionInfo);
        return os;
    }
    public const uint PROTOCOL_TYPE = 127;
    public SortedDictionary<uint, PositionInfo> m_oMapPositionInfo;  //单位位置和状态信息：单位ID，逻辑位置
}
