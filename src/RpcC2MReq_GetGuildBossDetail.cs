/// <summary>
/// 获取公会boss伤害详情
/// </summary>
public class RpcC2MReq_GetGuildBossDetail : OBBENOR.CRpc
{

    /// <summary>
    /// Repeated as the literal 738 in the base call, and nothing keeps the two in sync.
    /// </summary>
    public const uint PROTOCOL_TYPE = 738;

    public RpcC2MReq_GetGuildBossDetail()
        :
        base(738, new GetGuildBossDetailArg(), new GetGuildBossDetailRes())
    {

    }

    /// <summary>
    /// Static and not readonly, this is the single value every instance returns from GetTimeOut.
    /// </summary>
    public static uint sm_dwTimeout = 30000;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossDetailArg roArg, GetGuildBossDetailRes roRes)
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetGuildBossDetail";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        // Returns a fresh request with its own new GetGuildBossDetailArg and GetGuildBossDetailRes
        // on each call.
        return new RpcC2MReq_GetGuildBossDetail();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        // Without the as cast, overload resolution would pick this same override and recurse. With
        // it, a wrong argument type arrives as null.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossDetailArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        // Uses the same cast-then-forward pattern for OnCall, whose typed target takes
        // GetGuildBossDetailArg and GetGuildBossDetailRes.
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossDetailArg, roRes as GetGuildBossDetailRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        // Casting both objects selects the typed OnReply, and a result of another type is passed
        // on as null.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossDetailArg, roRes as GetGuildBossDetailRes);
    }


    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossDetailArg roArg, GetGuildBossDetailRes roRes)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossDetailArg roArg)
    {

        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
}
