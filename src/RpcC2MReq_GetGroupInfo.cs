/// <summary>
/// 获取战队信息
/// </summary>
public class RpcC2MReq_GetGroupInfo : OBBENOR.CRpc
{

    /// <summary>
    /// The base call repeats this as the literal 576, so change both together.
    /// </summary>
    public const uint PROTOCOL_TYPE = 576;

    /// <summary>
    /// Supplies the protocol number and new GetGroupInfoArg and GetGroupInfoRes objects to the base
    /// constructor.
    /// </summary>
    public RpcC2MReq_GetGroupInfo()
        :
        base(576, new GetGroupInfoArg(), new GetGroupInfoRes())
    {

    }

    /// <summary>
    /// Static and not readonly, so one assignment changes the timeout every instance returns.
    /// </summary>
    public static uint sm_dwTimeout = 30000;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGroupInfoArg roArg, GetGroupInfoRes roRes)
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetGroupInfo";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        // Returns a new GetGroupInfo request rather than this instance, so each one gets its own
        // argument and result objects.
        return new RpcC2MReq_GetGroupInfo();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        // Argument types that do not match become null through as instead of raising an exception.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGroupInfoArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGroupInfoArg, roRes as GetGroupInfoRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        // Forwards the reply pair, each cast with as, to the typed OnReply overload.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGroupInfoArg, roRes as GetGroupInfoRes);
    }


    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGroupInfoArg roArg, GetGroupInfoRes roRes)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGroupInfoArg roArg)
    {

        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
}
