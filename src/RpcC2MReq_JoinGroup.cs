/*
 * Defines the client-to-M join-group request. It binds RPC_C2M_JOIN_GROUP to JoinGroupArg and
 * JoinGroupRes and forwards the base class's CData callbacks to typed overloads through as casts.
 * The typed overloads for a call, a reply and a timeout produce no result or state change.
 */
using OBBENOR;
using GameCore;
public class RpcC2MReq_JoinGroup : CRpc
{
    /// <summary>
    /// Holds the same id that the constructor passes to base, so code can look up this type without
    /// creating an instance.
    /// </summary>
    public const uint PROTOCOL_TYPE = (uint)RpcDefine.RPC_C2M_JOIN_GROUP;
    //this is a stub.
    public RpcC2MReq_JoinGroup()
        : base((uint)RpcDefine.RPC_C2M_JOIN_GROUP, new JoinGroupArg(), new JoinGroupRes())
    {
    }
    /// <summary>
    /// 30 * 1000 = 30,000 ms, shared by every instance through GetTimeOut.
    /// </summary>
    public static uint sm_dwTimeout = 30 * 1000;//设置超时30秒

    #region 业务代码填充区
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, JoinGroupArg roArg, JoinGroupRes roRes)
    {
    }
    #endregion
    public override bool IsCanCache()
    {
        return true;
    }
    public override string GetName()
    {
        return "RpcC2MReq_JoinGroup";
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
    public override CRpc Create()
    {
        return new RpcC2MReq_JoinGroup();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        // A null or mismatched roArg reaches the typed OnTimeOut as null.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as JoinGroupArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as JoinGroupArg, roRes as JoinGroupRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as JoinGroupArg, roRes as JoinGroupRes);
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, JoinGroupArg roArg, JoinGroupRes roRes)
    {
        // Throws when the callback is not a CCore. Nothing else is done with the reply.
        CCore pCore = (CCore)pNetworkCallBack;
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, JoinGroupArg roArg)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }
}
