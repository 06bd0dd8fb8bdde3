/*
 * Defines message type 350, whose body is one uint list in the same layout as
 * PtcC2MReq_SetArenaTeam. Process first passes the list to ArenaMgr.UpdateArenaTeam and then posts
 * a SetArenaTeamMessage on the MessageDispatcher. Both calls go through CSingletonCore rather than
 * the callback argument.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcM2CAck_SetArenaTeam : CProtocol
{
    public const uint PROTOCOL_TYPE = 350;

    public List<uint> m_oArenaTeam;

    public PtcM2CAck_SetArenaTeam()
        : base(350)
    {
        m_oArenaTeam = new List<uint>();
    }
    
    public override void Clear()
    {
        m_oArenaTeam.Clear();
    }

    public override CData CreateData()
    {
        return new PtcM2CAck_SetArenaTeam();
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

        oKStream.Marshal(m_oArenaTeam);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;

        oKStream.UnMarshal(m_oArenaTeam);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CSingletonCore.Instance().Core.GetAccount().ArenaMgr.UpdateArenaTeam(m_oArenaTeam);
        // Posted only after UpdateArenaTeam has returned. The message is built with no arguments,
        // so listeners must read the team from ArenaMgr.
        SetArenaTeamMessage msgEvent = new SetArenaTeamMessage();
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msgEvent);
    }
}
