/*
 * Issues the guild boss hero list request under protocol 748 with a timeout value of 30000 and
 * ignores the reply. The typed reply and timeout handlers do nothing beyond casting the callback.
 * Unlike several sibling requests it has no IsCanCache override, so the base class decides that
 * answer.
 */
using System;
using OBBENOR;
using GameCore;

public class RpcC2GReq_GetGuildBossHeroList : CRpc
{
    public const UInt32 PROTOCOL_TYPE = 748;

    /// <summary>
    /// The base class keeps these new argument and result objects, and Create gives each new
    /// request its own pair.
    /// </summary>
    public RpcC2GReq_GetGuildBossHeroList() : base(RpcC2GReq_GetGuildBossHeroList.PROTOCOL_TYPE, new GetGuildBossHeroListArg(), new GetGuildBossHeroListRes()) { }

    static public UInt32 sm_dwTimeout = 30000;

    public void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetGuildBossHeroListArg roArg, GetGuildBossHeroListRes roRes) { }

    public override string GetName()
    {
        return "RpcC2GReq_GetGuildBossHeroList";
    }

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2GReq_GetGuildBossHeroList();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg)
    {
        // as yields null for any CData that is not a GetGuildBossHeroListArg, and the typed
        // overload then receives null.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossHeroListArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossHeroListArg, roRes as GetGuildBossHeroListRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossHeroListArg, roRes as GetGuildBossHeroListRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetGuildBossHeroListArg roArg, GetGuildBossHeroListRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetGuildBossHeroListArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;

    }
}
