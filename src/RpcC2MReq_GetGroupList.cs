/// <summary>
/// 获取战队排名
/// </summary>
public class RpcC2MReq_GetGroupList : OBBENOR.CRpc
{

    /// <summary>
    /// Equal to the literal 577 in the base call only because both are written out, so edit them
    /// together.
    /// </summary>
    public const uint PROTOCOL_TYPE = 577;

    public RpcC2MReq_GetGroupList()
        :
        base(577, new GetGroupListArg(), new GetGroupListRes())
    {

    }

    /// <summary>
    /// Shared static value read by GetTimeOut on every call, so later assignments apply to all
    /// instances.
    /// </summary>
    public static uint sm_dwTimeout = 30000;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGroupListArg roArg, GetGroupListRes roRes)
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetGroupList";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        // Each call yields a separate request with new GetGroupListArg and GetGroupListRes
        // objects.
        return new RpcC2MReq_GetGroupList();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        // The as cast gives null for an argument of another type, so the typed OnTimeOut may
        // receive null.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGroupListArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        // Overload resolution picks the typed OnCall because the casts give GetGroupListArg and
        // GetGroupListRes static types. Without the casts this override would call itself.
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGroupListArg, roRes as GetGroupListRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGroupListArg, roRes as GetGroupListRes);
    }


    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGroupListArg roArg, GetGroupListRes roRes)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGroupListArg roArg)
    {

        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
}
