/// <summary>
/// 获取公会建设信息
/// </summary>
public class RpcC2MReq_GetGuildConstructData : OBBENOR.CRpc
{

    /// <summary>
    /// Must equal the literal 451 in the base call, because both are written out separately.
    /// </summary>
    public const uint PROTOCOL_TYPE = 451;

    public RpcC2MReq_GetGuildConstructData()
        :
        base(451, new GetGuildConstructDataArg(), new GetGuildConstructDataRes())
    {

    }

    /// <summary>
    /// Same large value as the guild applier list request, and static, so it applies to every
    /// instance.
    /// </summary>
    public static uint sm_dwTimeout = 3600000;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildConstructDataArg roArg, GetGuildConstructDataRes roRes)
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetGuildConstructData";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        return new RpcC2MReq_GetGuildConstructData();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildConstructDataArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildConstructDataArg, roRes as GetGuildConstructDataRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        // The casts let overload resolution pick the typed OnReply, and a mismatched result
        // becomes null and would throw on m_eResult there.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildConstructDataArg, roRes as GetGuildConstructDataRes);
    }


    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildConstructDataArg roArg, GetGuildConstructDataRes roRes)
    {
        // A non-success code skips both the construct data and the notice update, and no CCore
        // cast is attempted.
        if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
            core.GuildProcessor.ProcessConstructData(roRes.m_oData);
            // Follows ProcessConstructData in the same branch, so the notice update happens only
            // after the new construct data has been handed to GuildProcessor.
            core.NoticeProcessor.UpdateGuildJiBaiNotice();
        }
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildConstructDataArg roArg)
    {

    }
}
