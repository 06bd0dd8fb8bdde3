/*
 * Defines the client-to-M request that kicks a guild member. OnReply turns the result code in the
 * reply into a CKickoutGuildMemberReturnMessage and posts it through the CCore message dispatcher,
 * which is how listeners learn the outcome. OnTimeOut posts nothing, so a timed-out request
 * produces no message at all. The other members only bind the payload types and forward the
 * untyped callbacks.
 */
using OBBENOR;
using GameCore;
using core.guild;
public class RpcC2MReq_KickoutGuildMember : CRpc
{
    public const uint PROTOCOL_TYPE = (uint)RpcDefine.RPC_C2M_KICKOUT_GUILD_MEMBER;
    //this is a stub.
    public RpcC2MReq_KickoutGuildMember()
        : base((uint)RpcDefine.RPC_C2M_KICKOUT_GUILD_MEMBER, new KickoutGuildMemberArg(), new KickoutGuildMemberRes())
    {
    }
    /// <summary>
    /// 3600 * 1000 = 3,600,000 ms, one hour, so a missing reply goes unreported for that long.
    /// </summary>
    public static uint sm_dwTimeout = 3600 * 1000;//设置超时1个小时.

    #region 业务代码填充区
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, KickoutGuildMemberArg roArg, KickoutGuildMemberRes roRes)
    {
    }
    #endregion
    public override bool IsCanCache()
    {
        return true;
    }
    public override string GetName()
    {
        return "RpcC2MReq_KickoutGuildMember";
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
    public override CRpc Create()
    {
        return new RpcC2MReq_KickoutGuildMember();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as KickoutGuildMemberArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as KickoutGuildMemberArg, roRes as KickoutGuildMemberRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as KickoutGuildMemberArg, roRes as KickoutGuildMemberRes);
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, KickoutGuildMemberArg roArg, KickoutGuildMemberRes roRes)
    {
        // This uses as rather than a cast, so a callback that is not a CCore gives null here, and
        // the dereference on the dispatch line then throws NullReferenceException.
        CCore pCore = pNetworkCallBack as CCore;
        // Only the result code from roRes is forwarded. A null roRes, which happens when the CData
        // had the wrong type, throws at this line.
        CKickoutGuildMemberReturnMessage message = new CKickoutGuildMemberReturnMessage(roRes.m_eResult);
        pCore.MessageDispatcher.PostMessage(message);
    }

    /// <summary>
    /// Has an empty body and posts no message, so a listener waiting for the kick result hears
    /// nothing when the request times out.
    /// </summary>
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, KickoutGuildMemberArg roArg)
    {
    }
}
