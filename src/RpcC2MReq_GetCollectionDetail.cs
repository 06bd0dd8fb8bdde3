/// <summary>
/// 获取图谱细节
/// </summary>
public class RpcC2MReq_GetCollectionDetail : OBBENOR.CRpc
{

    /// <summary>
    /// Same number as the literal 691 passed to the base constructor. Nothing ties them together,
    /// so edit both.
    /// </summary>
    public const uint PROTOCOL_TYPE = 691;

    /// <summary>
    /// Each construction passes protocol 691 and its own new GetCollectionDetailArg and
    /// GetCollectionDetailRes to the base constructor.
    /// </summary>
    public RpcC2MReq_GetCollectionDetail()
        :
        base(691, new GetCollectionDetailArg(), new GetCollectionDetailRes())
    {

    }

    /// <summary>
    /// Static and writable, and every instance returns it through GetTimeOut. It is six times the
    /// 5000 used by the friend requests.
    /// </summary>
    public static uint sm_dwTimeout = 30000;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetCollectionDetailArg roArg, GetCollectionDetailRes roRes)
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetCollectionDetail";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        return new RpcC2MReq_GetCollectionDetail();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        // The as cast turns a mismatched argument into null instead of an exception before
        // forwarding.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetCollectionDetailArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetCollectionDetailArg, roRes as GetCollectionDetailRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        // Forwards both objects cast with as, so a reply of another type arrives in the typed
        // OnReply as null.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetCollectionDetailArg, roRes as GetCollectionDetailRes);
    }


    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetCollectionDetailArg roArg, GetCollectionDetailRes roRes)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetCollectionDetailArg roArg)
    {

        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
}
