/*
 * Defines the client-to-M join-collection request as a CRpc. The constructor fixes the
 * RPC_C2M_JOIN_COLLECTION id and the JoinCollectionArg and JoinCollectionRes payload types. Create
 * supplies fresh copies, and the CData overrides route each event to a typed overload. Those
 * overloads do not read the arguments or the result they receive.
 */
using OBBENOR;
using GameCore;
public class RpcC2MReq_JoinCollection : CRpc
{
    public const uint PROTOCOL_TYPE = (uint)RpcDefine.RPC_C2M_JOIN_COLLECTION;
    //this is a stub.
    public RpcC2MReq_JoinCollection()
        : base((uint)RpcDefine.RPC_C2M_JOIN_COLLECTION, new JoinCollectionArg(), new JoinCollectionRes())
    {
    }
    /// <summary>
    /// Read by GetTimeOut. 30 * 1000 = 30,000 ms, and because the field is static, reassigning it
    /// changes the timeout for all later requests of this type.
    /// </summary>
    public static uint sm_dwTimeout = 30 * 1000;//设置超时30秒

    #region 业务代码填充区
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, JoinCollectionArg roArg, JoinCollectionRes roRes)
    {
    }
    #endregion
    public override bool IsCanCache()
    {
        return true;
    }
    public override string GetName()
    {
        return "RpcC2MReq_JoinCollection";
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
    public override CRpc Create()
    {
        // Builds a separate request object with new payload objects on every call.
        return new RpcC2MReq_JoinCollection();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as JoinCollectionArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        // Uses as casts, so a wrong payload type arrives at the typed OnCall as null.
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as JoinCollectionArg, roRes as JoinCollectionRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as JoinCollectionArg, roRes as JoinCollectionRes);
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, JoinCollectionArg roArg, JoinCollectionRes roRes)
    {
        // An explicit cast that fails with InvalidCastException unless the callback is a CCore.
        // The value is not used.
        CCore pCore = (CCore)pNetworkCallBack;
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, JoinCollectionArg roArg)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }
}
