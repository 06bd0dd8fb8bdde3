/*
 * Message telling the client to make a unit flee: it carries the unit ID, the unit's current
 * PositionInfo and a target PositionInfo. Process looks the unit up in the core's scene and hands
 * the two positions, reduced to 2D points, to the unit's AI manager. If the scene, the unit or its
 * AI manager is missing, the message has no effect.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_StartAfraid : OBBENOR.CProtocol
{

    public PtcG2CNtf_StartAfraid() : base(PROTOCOL_TYPE)
    {
        m_dwUnitID = 0;
        m_oCurPos = new PositionInfo();
        m_oTargetPos = new PositionInfo();
    }
    public override void Clear()
    {
        m_dwUnitID = 0;
        m_oCurPos.Clear();
        m_oTargetPos.Clear();
    }
    public override CData CreateData()
    {
        return new PtcG2CNtf_StartAfraid();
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
        // ID first, then current position, then target; UnMarshal reads in the same order.
        os.Marshal(m_dwUnitID);
        s.Marshal(m_oCurPos);
        s.Marshal(m_oTargetPos);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        os.UnMarshal(ref m_dwUnitID);
        s.UnMarshal(m_oCurPos);
        s.UnMarshal(m_oTargetPos);
        return os;
    }
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore core = pNetworkCallBack as CCore;
        // Without a scene there is nothing to look the unit up in.
        if (core.Scene == null)
        {
            return;
        }
        CUnit unit = core.Scene.GetUnit(m_dwUnitID);
        // The unit may be absent or lack an AI manager; either way the message is dropped.
        if (unit == null || unit.UnitAiMgr == null)
        {
            return;
        }
        // Only m_oPos of each PositionInfo is used, flattened from a 3D vector to a 2D point.
        unit.UnitAiMgr.StartAfraidByPoint(CGeometry2D.FloatV3ToPoint2(m_oCurPos.m_oPos), CGeometry2D.FloatV3ToPoint2(m_oTargetPos.m_oPos));
    }
    public const uint PROTOCOL_TYPE = 783;
    public uint m_dwUnitID;  //恐惧的单位
    public PositionInfo m_oCurPos;  //恐惧单位的当前位置
    public PositionInfo m_oTargetPos;  //要移动到的目标位置
}
