/*
 * Message carrying the matched players as a list of RankInfo entries. Process stores the list in
 * the current account's arena manager and then posts a GetArenaMatchInfoMessage, so any handler of
 * that message runs after the update.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcM2CNtf_GetMatchInfo : OBBENOR.CProtocol
{

    public PtcM2CNtf_GetMatchInfo() : base(PROTOCOL_TYPE)
    {
        m_oMatchedPlayers = new List<RankInfo>();
    }
    public override void Clear()
    {
        m_oMatchedPlayers.Clear();
    }
    public override CData CreateData()
    {
        return new PtcM2CNtf_GetMatchInfo();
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
        s.Marshal(m_oMatchedPlayers);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        s.UnMarshal(m_oMatchedPlayers);
        return os;
    }
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // Reaches the core through CSingletonCore.Instance() and ignores the pNetworkCallBack
        // argument.
        CSingletonCore core = CSingletonCore.Instance();
        // The update comes before the post so consumers of the message read the new match list.
        core.Core.GetAccount().ArenaMgr.UpdateRankInfo(m_oMatchedPlayers);
        GetArenaMatchInfoMessage message = new GetArenaMatchInfoMessage();
        core.Core.MessageDispatcher.PostMessage(message);
    }
    public const uint PROTOCOL_TYPE = 301;
    public List<RankInfo> m_oMatchedPlayers;  //匹配到的玩家信息
}
