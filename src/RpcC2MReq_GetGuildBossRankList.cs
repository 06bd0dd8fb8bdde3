/// <summary>
/// 获取公会boss排行榜
/// </summary>
public class RpcC2MReq_GetGuildBossRankList : OBBENOR.CRpc
{

    /// <summary>
    /// Same value as the literal 741 in the base call, so update both if the protocol changes.
    /// </summary>
    public const uint PROTOCOL_TYPE = 741;

    /// <summary>
    /// Hands protocol 741 and new argument and result objects to the base constructor.
    /// </summary>
    public RpcC2MReq_GetGuildBossRankList()
        :
        base(741, new GetGuildBossRankListArg(), new GetGuildBossRankListRes())
    {

    }

    /// <summary>
    /// One static value shared by all instances and read fresh by GetTimeOut.
    /// </summary>
    public static uint sm_dwTimeout = 30000;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossRankListArg roArg, GetGuildBossRankListRes roRes)
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetGuildBossRankList";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        // Each call returns a separate request, never this instance.
        return new RpcC2MReq_GetGuildBossRankList();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        // The as cast both chooses the typed overload and turns a mismatched argument into null.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossRankListArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossRankListArg, roRes as GetGuildBossRankListRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        // Both reply objects go through as, so either may reach the typed OnReply as null.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossRankListArg, roRes as GetGuildBossRankListRes);
    }


    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossRankListArg roArg, GetGuildBossRankListRes roRes)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossRankListArg roArg)
    {

        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
}
