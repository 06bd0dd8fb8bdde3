/*
 * Defines the client-to-M invite-fight request, which pairs RPC_C2M_INVITE_FIGHT with
 * InviteFightArg and InviteFightRes. The overrides of the CData-typed callbacks convert their
 * parameters with as and call typed handlers. None of those handlers records anything, so replies
 * and timeouts leave no trace beyond the CCore cast.
 */
using OBBENOR;
using GameCore;
public class RpcC2MReq_InviteFight : CRpc
{
    public const uint PROTOCOL_TYPE = (uint)RpcDefine.RPC_C2M_INVITE_FIGHT;
    //this is a stub.
    public RpcC2MReq_InviteFight()
        : base((uint)RpcDefine.RPC_C2M_INVITE_FIGHT, new InviteFightArg(), new InviteFightRes())
    {
    }
    /// <summary>
    /// 10 * 1000 = 10,000, which is ten seconds in milliseconds. This is the shortest wait of the
    /// request types that cache.
    /// </summary>
    public static uint sm_dwTimeout = 10 * 1000;//设置超时10秒

    #region 业务代码填充区
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, InviteFightArg roArg, InviteFightRes roRes)
    {
    }
    #endregion
    public override bool IsCanCache()
    {
        // Always reports that the request can be cached. What caching means is decided by the CRpc
        // caller.
        return true;
    }
    public override string GetName()
    {
        return "RpcC2MReq_InviteFight";
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
    public override CRpc Create()
    {
        return new RpcC2MReq_InviteFight();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as InviteFightArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as InviteFightArg, roRes as InviteFightRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        // A mismatched CData type becomes null here, and the typed OnReply ignores both of its
        // arguments.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as InviteFightArg, roRes as InviteFightRes);
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, InviteFightArg roArg, InviteFightRes roRes)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, InviteFightArg roArg)
    {
        // Throws InvalidCastException for a non-CCore callback. Otherwise the timeout has no
        // effect.
        CCore pCore = (CCore)pNetworkCallBack;
    }
}
