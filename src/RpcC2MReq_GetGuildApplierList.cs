/// <summary>
/// 获取公会申请列表
/// </summary>
public class RpcC2MReq_GetGuildApplierList : OBBENOR.CRpc
{

    /// <summary>
    /// Must stay equal to the literal 402 in the base call.
    /// </summary>
    public const uint PROTOCOL_TYPE = 402;

    public RpcC2MReq_GetGuildApplierList()
        :
        base(402, new GetGuildApplierListArg(), new GetGuildApplierListRes())
    {

    }

    /// <summary>
    /// Much larger than the 5000 to 30000 used by the other requests here. It is static and
    /// writable, so changes apply to every instance.
    /// </summary>
    public static uint sm_dwTimeout = 3600000;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildApplierListArg roArg, GetGuildApplierListRes roRes)
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetGuildApplierList";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        return new RpcC2MReq_GetGuildApplierList();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildApplierListArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        // The casts give the arguments their typed static types, which makes this call pick the
        // typed OnCall instead of recursing into this override.
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildApplierListArg, roRes as GetGuildApplierListRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildApplierListArg, roRes as GetGuildApplierListRes);
    }


    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildApplierListArg roArg, GetGuildApplierListRes roRes)
    {
        // Only a success result loads the list, and any other code leaves GuildProcessor
        // untouched. The cast to GameCore.CCore sits inside the branch and is skipped too, so
        // failed replies never need a CCore callback.
        if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
            core.GuildProcessor.LoadGuildApplierList(roRes.m_oList);
        }
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildApplierListArg roArg)
    {

    }
}
