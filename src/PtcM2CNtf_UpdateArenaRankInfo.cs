/*
 * Message carrying a whole ArenaDBData as one nested record, filled in place on UnMarshal. Process
 * stores it in the account's arena manager and then posts an UpdateArenaBattleInfoMessage, so the
 * message follows the updated data.
 */
using OBBENOR;
using GameCore;

public class PtcM2CNtf_UpdateArenaRankInfo : OBBENOR.CProtocol
{

    public PtcM2CNtf_UpdateArenaRankInfo() : base(PROTOCOL_TYPE)
    {
        m_oArenaData = new ArenaDBData();
    }
    public override void Clear()
    {
        m_oArenaData.Clear();
    }
    public override CData CreateData()
    {
        return new PtcM2CNtf_UpdateArenaRankInfo();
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
        s.Marshal(m_oArenaData);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        s.UnMarshal(m_oArenaData);
        return os;
    }
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The core comes from the callback argument here; if that is not a CCore, core is null and
        // the next line throws.
        CCore core = pNetworkCallBack as CCore;
        // Storing before posting means handlers of the message see the new arena data.
        core.GetAccount().ArenaMgr.UpdateArenaDBData(m_oArenaData);
        UpdateArenaBattleInfoMessage message = new UpdateArenaBattleInfoMessage();
        core.MessageDispatcher.PostMessage(message);
    }
    public const uint PROTOCOL_TYPE = 348;
    public ArenaDBData m_oArenaData;  //竞技场数据
}
