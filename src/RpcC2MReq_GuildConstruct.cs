/*
 * Defines the client-to-M guild construction request as a CRpc subclass. The constructor binds the
 * RPC_C2M_GUILD_CONSTRUCT id to a new GuildConstructArg and a new GuildConstructRes. The CData
 * overrides downcast their arguments and forward them to the typed handlers. A reply or a timeout
 * only casts the callback to CCore and changes no state.
 */
using OBBENOR;
using GameCore;
public class RpcC2MReq_GuildConstruct : CRpc
{
    public const uint PROTOCOL_TYPE = (uint)RpcDefine.RPC_C2M_GUILD_CONSTRUCT;
    //this is a stub.
    public RpcC2MReq_GuildConstruct()
        : base((uint)RpcDefine.RPC_C2M_GUILD_CONSTRUCT, new GuildConstructArg(), new GuildConstructRes())
    {
    }
    /// <summary>
    /// The field is static and writable, so a change affects every instance. GetTimeOut reads it on
    /// each call, and 3600 * 1000 gives 3,600,000, which is one hour in milliseconds as the comment
    /// states.
    /// </summary>
    public static uint sm_dwTimeout = 3600 * 1000;//设置超时1个小时.

    #region 业务代码填充区
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GuildConstructArg roArg, GuildConstructRes roRes)
    {
    }
    #endregion
    public override bool IsCanCache()
    {
        return true;
    }
    public override string GetName()
    {
        return "RpcC2MReq_GuildConstruct";
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
    public override CRpc Create()
    {
        return new RpcC2MReq_GuildConstruct();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        // The as cast yields null when roArg is not a GuildConstructArg, and that null is what the
        // typed OnTimeOut receives.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GuildConstructArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GuildConstructArg, roRes as GuildConstructRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GuildConstructArg, roRes as GuildConstructRes);
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GuildConstructArg roArg, GuildConstructRes roRes)
    {
        // The explicit cast throws InvalidCastException when the callback is not a CCore, and the
        // local is never read afterwards.
        CCore pCore = (CCore)pNetworkCallBack;
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GuildConstructArg roArg)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }
}
