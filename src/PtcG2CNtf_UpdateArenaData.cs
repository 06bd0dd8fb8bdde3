/*
 * Defines message type 305, which carries four uint arena counters: remaining fights, last fight
 * time, cleared-CD count and bought-fight count. UnMarshal reads them in the order Marshal writes
 * them. On arrival, Process copies all four into the ArenaMainData held in the account's main
 * data, overwriting the previous values in place. Only then does it ask the NoticeProcessor to
 * refresh the arena notice.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_UpdateArenaData : CProtocol
{
    public const uint PROTOCOL_TYPE = 305;

    public uint m_dwArenaFightTimes;           // 竞技挑战剩余次数
	public uint m_dwLastFightTime;             // 最近一次竞技时间
	public uint m_dwResetFightCDCount;         // 已清除CD数
	public uint m_dwAddFightTimesCount;        // 已购买竞技次数

    public PtcG2CNtf_UpdateArenaData()
        : base(305)
    {
        m_dwArenaFightTimes = default(uint);
        m_dwLastFightTime = default(uint);
        m_dwResetFightCDCount = default(uint);
        m_dwAddFightTimesCount = default(uint);
    }
    
    public override void Clear()
    {
        m_dwArenaFightTimes = default(uint);
        m_dwLastFightTime = default(uint);
        m_dwResetFightCDCount = default(uint);
        m_dwAddFightTimesCount = default(uint);
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateArenaData();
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

        oKStream.Marshal(m_dwArenaFightTimes);
        oKStream.Marshal(m_dwLastFightTime);
        oKStream.Marshal(m_dwResetFightCDCount);
        oKStream.Marshal(m_dwAddFightTimesCount);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;

        oKStream.UnMarshal(ref m_dwArenaFightTimes);
        oKStream.UnMarshal(ref m_dwLastFightTime);
        oKStream.UnMarshal(ref m_dwResetFightCDCount);
        oKStream.UnMarshal(ref m_dwAddFightTimesCount);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore poCore = (CCore)pNetworkCallBack;
        // The account's shared ArenaMainData is edited directly, so every holder of this object
        // sees the new values. Its bonus Yuanbao, show-bonus flag and first-win flag are left
        // unchanged.
        ArenaMainData dataArena = poCore.GetAccount().AccountInfo.m_oAccountMainData.m_oArenaData;
        dataArena.m_dwAddFightTimesCount = m_dwAddFightTimesCount;
        dataArena.m_dwArenaFightTimes = m_dwArenaFightTimes;
        dataArena.m_dwLastFightTime = m_dwLastFightTime;
        dataArena.m_dwResetFightCDCount = m_dwResetFightCDCount;
        // Runs after all four assignments, so the notice is built from the updated counters and
        // not from a mix of old and new.
        poCore.NoticeProcessor.UpdateArenaNotice();
    }
}
