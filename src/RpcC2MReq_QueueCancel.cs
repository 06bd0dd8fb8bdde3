/*
 * Defines the client-to-M queue-cancel request, which binds RPC_C2M_QUEUECANCEL to QueueCancelArg
 * and QueueCancelRes. The base class's CData callbacks are converted with as casts and forwarded
 * to typed overloads. All of those overloads have empty bodies, including the reply and the
 * timeout handlers.
 */
using OBBENOR;
using GameCore;
public class RpcC2MReq_QueueCancel : CRpc
{
    public const uint PROTOCOL_TYPE = (uint)RpcDefine.RPC_C2M_QUEUECANCEL;
    //this is a stub.
    public RpcC2MReq_QueueCancel()
        : base((uint)RpcDefine.RPC_C2M_QUEUECANCEL, new QueueCancelArg(), new QueueCancelRes())
    {
    }
    /// <summary>
    /// 10 * 1000 = 10,000, which is ten seconds if the unit is the milliseconds that the other
    /// request types' comments imply.
    /// </summary>
    public static uint sm_dwTimeout = 10 * 1000;

    #region 业务代码填充区
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueueCancelArg roArg, QueueCancelRes roRes)
    {
    }
    #endregion
    public override bool IsCanCache()
    {
        // Always allows caching. The base class decides what that means.
        return true;
    }
    public override string GetName()
    {
        return "RpcC2MReq_QueueCancel";
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
    public override CRpc Create()
    {
        return new RpcC2MReq_QueueCancel();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as QueueCancelArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as QueueCancelArg, roRes as QueueCancelRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as QueueCancelArg, roRes as QueueCancelRes);
    }

    /// <summary>
    /// The reply is discarded, and unlike most of the other types, it does not even cast the
    /// callback.
    /// </summary>
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueueCancelArg roArg, QueueCancelRes roRes)
    {
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueueCancelArg roArg)
    {
    }
}
