/// <summary>
/// 获取图谱列表
/// </summary>
public class RpcC2MReq_GetCollectionList : OBBENOR.CRpc
{

    /// <summary>
    /// Also appears as the literal 681 in the base call, so the two must be kept equal by hand.
    /// </summary>
    public const uint PROTOCOL_TYPE = 681;

    public RpcC2MReq_GetCollectionList()
        :
        base(681, new GetCollectionListArg(), new GetCollectionListRes())
    {

    }

    /// <summary>
    /// One static value for all instances, and GetTimeOut returns whatever it holds at the moment
    /// of the call.
    /// </summary>
    public static uint sm_dwTimeout = 30000;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetCollectionListArg roArg, GetCollectionListRes roRes)
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetCollectionList";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        // Builds a new request whose constructor creates fresh GetCollectionListArg and
        // GetCollectionListRes objects, so no argument state carries over from this instance.
        return new RpcC2MReq_GetCollectionList();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        // An argument that is not a GetCollectionListArg reaches the typed OnTimeOut as null,
        // because as does not throw.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetCollectionListArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetCollectionListArg, roRes as GetCollectionListRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        // Uses the same null-on-mismatch casting as the other forwarders, applied to both argument
        // and result.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetCollectionListArg, roRes as GetCollectionListRes);
    }


    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetCollectionListArg roArg, GetCollectionListRes roRes)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetCollectionListArg roArg)
    {

        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
}
