/// <summary>
/// 获取黑名单
/// </summary>
public class RpcC2MReq_GetBlackAccounts : OBBENOR.CRpc
{

    /// <summary>
    /// Must match the literal 310 given to the base constructor, because the two values are written
    /// separately.
    /// </summary>
    public const uint PROTOCOL_TYPE = 310;

    public RpcC2MReq_GetBlackAccounts()
        :
        base(310, new GetBlackAccountsArg(), new GetBlackAccountsRes())
    {

    }

    /// <summary>
    /// Shared across all instances because it is static, and GetTimeOut reads it on each call, so a
    /// new value applies to every instance from then on.
    /// </summary>
    public static uint sm_dwTimeout = 5000;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetBlackAccountsArg roArg, GetBlackAccountsRes roRes)
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetBlackAccounts";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        // Returns a new instance with its own GetBlackAccountsArg and GetBlackAccountsRes rather
        // than reusing this one's.
        return new RpcC2MReq_GetBlackAccounts();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetBlackAccountsArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetBlackAccountsArg, roRes as GetBlackAccountsRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetBlackAccountsArg, roRes as GetBlackAccountsRes);
    }


    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetBlackAccountsArg roArg, GetBlackAccountsRes roRes)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
        // Casts the callback to GameCore.CCore, which throws if it is another type, and hands
        // m_oBlackAccountList over with no result-code check. A null roRes from the as cast in the
        // CData overload would throw here.
        core.FriendProcessor.LoadBlackAccounts(roRes.m_oBlackAccountList);
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetBlackAccountsArg roArg)
    {

    }
}
