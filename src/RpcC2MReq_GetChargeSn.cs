/// <summary>
/// 获取充值订单流水号
/// </summary>
public class RpcC2MReq_GetChargeSn : OBBENOR.CRpc
{

    /// <summary>
    /// Written again as the literal 427 in the base call, so keep both equal.
    /// </summary>
    public const uint PROTOCOL_TYPE = 427;

    public RpcC2MReq_GetChargeSn()
        :
        base(427, new GetChargeSnArg(), new GetChargeSnRes())
    {

    }

    /// <summary>
    /// Twice the 5000 used by the friend-list requests. It is static and writable, so any
    /// assignment changes GetTimeOut for every instance.
    /// </summary>
    public static uint sm_dwTimeout = 10000;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChargeSnArg roArg, GetChargeSnRes roRes)
    {
    }

    /// <summary>
    /// Among these request classes only this one overrides IsCanCache, and it always answers true.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }


    public override string GetName()
    {
        return "RpcC2MReq_GetChargeSn";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        // Returns a fresh instance each time, with new argument and result objects from the
        // constructor.
        return new RpcC2MReq_GetChargeSn();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetChargeSnArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetChargeSnArg, roRes as GetChargeSnRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetChargeSnArg, roRes as GetChargeSnRes);
    }


    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChargeSnArg roArg, GetChargeSnRes roRes)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;

        // Only the m_strChargeSn field of the reply is used. It goes to the core's OnGetChargeSn
        // without a result-code check, after a cast that throws for any callback other than
        // GameCore.CCore.
        core.OnGetChargeSn(roRes.m_strChargeSn);
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetChargeSnArg roArg)
    {

    }
}
