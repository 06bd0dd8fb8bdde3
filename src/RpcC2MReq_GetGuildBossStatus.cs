/// <summary>
/// 获取GuildBoss信息
/// </summary>
public class RpcC2MReq_GetGuildBossStatus : OBBENOR.CRpc
{

    /// <summary>
    /// Also written as the literal 742 in the base call, so keep them equal.
    /// </summary>
    public const uint PROTOCOL_TYPE = 742;

    public RpcC2MReq_GetGuildBossStatus()
        :
        base(742, new GetGuildBossStatusArg(), new GetGuildBossStatusRes())
    {

    }

    /// <summary>
    /// Static and assignable, and GetTimeOut returns its current value for every instance.
    /// </summary>
    public static uint sm_dwTimeout = 30000;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossStatusArg roArg, GetGuildBossStatusRes roRes)
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetGuildBossStatus";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        // Returns a new request with its own argument and result objects.
        return new RpcC2MReq_GetGuildBossStatus();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossStatusArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossStatusArg, roRes as GetGuildBossStatusRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        // The as casts select the typed OnReply, and a result that is not a GetGuildBossStatusRes
        // arrives there as null.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildBossStatusArg, roRes as GetGuildBossStatusRes);
    }


    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossStatusArg roArg, GetGuildBossStatusRes roRes)
    {
        // Throws InvalidCastException for a callback that is not a GameCore.CCore.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
        // Unlike the guild applier list request, this hands the whole result object, not one
        // field, to UpdateMyInfo, and does so without checking a result code.
        core.GuildProcessor.UpdateMyInfo(roRes);
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildBossStatusArg roArg)
    {

        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
}
