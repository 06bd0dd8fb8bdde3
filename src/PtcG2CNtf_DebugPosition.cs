/*
 * Message carrying a PositionInfo for the player; on receipt, Process converts the reported
 * position and the local current hero's position into 2D points.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_DebugPosition : OBBENOR.CProtocol
{

    public PtcG2CNtf_DebugPosition() : base(PROTOCOL_TYPE)
    {
        m_oPositionInfo = new PositionInfo();
    }
    public override void Clear()
    {
        m_oPositionInfo.Clear();
    }
    public override CData CreateData()
    {
        return new PtcG2CNtf_DebugPosition();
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
        s.Marshal(m_oPositionInfo);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        s.UnMarshal(m_oPositionInfo);
        return os;
    }
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore core = pNetworkCallBack as CCore;
        // Returns early when there is no account or no current hero, because the client position
        // below is read through both.
        if (core.Account == null || core.Account.CurHero == null)
        {
            return;
        }
        // Only m_oPos of the received PositionInfo is used; target, speed and the other fields
        // play no part here.
        CGeometry2D.CPoint serverPos = CGeometry2D.FloatV3ToPoint2(m_oPositionInfo.m_oPos);
        // Uses the same FloatV3ToPoint2 conversion as the server position, so both points are in
        // one 2D form.
        CGeometry2D.CPoint clientPos = CGeometry2D.FloatV3ToPoint2(core.Account.CurHero.Position.Coordinate);
    }
    public const uint PROTOCOL_TYPE = 555;
    public PositionInfo m_oPositionInfo;  //玩家位置信息
}
