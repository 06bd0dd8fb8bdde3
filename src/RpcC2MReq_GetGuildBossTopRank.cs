/// <summary>
/// 获取公会排行榜
/// </summary>
public class RpcC2MReq_GetGuildBossTopRank : OBBENOR.CRpc
{

    /// <summary>
    /// The literal 740 in the base call must match this value, because they are not linked.
    /// </summary>
    public const uint PROTOCOL_TYPE = 740;

    public RpcC2MReq_GetGuildBossTopRank()
        :
        base(740, new GetGuildBossTopRankArg(), new GetGuildBossTopRankRes())
    {

    }

    /// <summary>
    /// Static and writable, so an assignment changes the timeout of every instance at once.
    /// </summary>
    public static uint sm_dwTimeout = 30000;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossTopRankArg roArg, GetGuildBossTopRankRes roRes)
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetGuildBossTopRank";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        // Returns a new instance per call, each holding fresh GetGuildBossTopRankArg and
        // GetGuildBossTopRankRes objects from the constructor.
        return new RpcC2MReq_GetGuildBossTopRank();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        // Casting with as makes overload resolution choose the typed OnTimeOut rather than this
        // override, and an argument of another type becomes null.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossTopRankArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        // The typed OnCall receives null for any argument or result of the wrong type.
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossTopRankArg, roRes as GetGuildBossTopRankRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        // Both objects are cast the same way before the typed OnReply is called.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossTopRankArg, roRes as GetGuildBossTopRankRes);
    }


    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossTopRankArg roArg, GetGuildBossTopRankRes roRes)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossTopRankArg roArg)
    {

        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
}
