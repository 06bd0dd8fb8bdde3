/*
 * Defines the online rewards request under protocol 704, with a timeout value of 10000 rather than
 * the 30000 used by the defend-KaiFeng and guild boss requests. Its reply and timeout handlers
 * only cast the callback and change nothing. Its incoming-call handler is empty, so this code
 * alters no client state when the request completes.
 */
using System;
using OBBENOR;
using GameCore;

public class RpcC2GReq_GetOnlineRewards : CRpc
{
    public const UInt32 PROTOCOL_TYPE = 704;

    public RpcC2GReq_GetOnlineRewards() : base(RpcC2GReq_GetOnlineRewards.PROTOCOL_TYPE, new GetOnlineRewardsArg(), new GetOnlineRewardsRes()) { }

    /// <summary>
    /// GetTimeOut returns this shared static value, so assigning it changes the timeout for every
    /// later request of this type.
    /// </summary>
    static public UInt32 sm_dwTimeout = 10000;

    public void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetOnlineRewardsArg roArg, GetOnlineRewardsRes roRes) { }

    public override bool IsCanCache() { return true; }

    public override string GetName()
    {
        return "RpcC2GReq_GetOnlineRewards";
    }

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2GReq_GetOnlineRewards();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetOnlineRewardsArg);
    }

    /// <summary>
    /// Forwards to the empty typed OnCall, so an incoming call of this type is accepted and
    /// ignored.
    /// </summary>
    public override void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetOnlineRewardsArg, roRes as GetOnlineRewardsRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetOnlineRewardsArg, roRes as GetOnlineRewardsRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetOnlineRewardsArg roArg, GetOnlineRewardsRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetOnlineRewardsArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;

    }
}
