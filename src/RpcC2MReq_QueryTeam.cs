/*
 * Defines the client-to-M team query request. It pairs RPC_C2M_QUERYTEAM with QueryTeamArg and
 * QueryTeamRes and forwards the untyped callbacks to typed overloads. Unlike the neighbouring
 * request types, it does not override IsCanCache, so it takes whatever the CRpc base returns. Its
 * reply and timeout handlers are empty.
 */
using OBBENOR;
using GameCore;
public class RpcC2MReq_QueryTeam : CRpc
{
    public const uint PROTOCOL_TYPE = (uint)RpcDefine.RPC_C2M_QUERYTEAM;
    //this is a stub.
    public RpcC2MReq_QueryTeam()
        : base((uint)RpcDefine.RPC_C2M_QUERYTEAM, new QueryTeamArg(), new QueryTeamRes())
    {
    }
    /// <summary>
    /// 30 * 1000 = 30,000 ms, returned by GetTimeOut.
    /// </summary>
    public static uint sm_dwTimeout = 30 * 1000;//设置超时30秒

    #region 业务代码填充区
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueryTeamArg roArg, QueryTeamRes roRes)
    {
    }
    #endregion
    /// <summary>
    /// No IsCanCache override comes before this, so caching follows the CRpc default here.
    /// </summary>
    public override string GetName()
    {
        return "RpcC2MReq_QueryTeam";
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
    public override CRpc Create()
    {
        return new RpcC2MReq_QueryTeam();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as QueryTeamArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as QueryTeamArg, roRes as QueryTeamRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as QueryTeamArg, roRes as QueryTeamRes);
    }

    /// <summary>
    /// Does not touch the callback, the argument or the result, so the query result is dropped.
    /// </summary>
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueryTeamArg roArg, QueryTeamRes roRes)
    {
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueryTeamArg roArg)
    {
    }
}
