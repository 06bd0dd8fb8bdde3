/*
 * Defines the client-to-M leave-guild request. The typed OnReply wraps roRes.m_eResult in a
 * CLeaveGuildReturnMessage and posts it on the CCore dispatcher, which is the only outward effect
 * of this type. The timeout handler is empty, and the remaining members bind payload types and
 * forward the CData callbacks.
 */
using OBBENOR;
using GameCore;
using core.guild;
public class RpcC2MReq_LeaveGuild : CRpc
{
    public const uint PROTOCOL_TYPE = (uint)RpcDefine.RPC_C2M_LEAVE_GUILD;
    //this is a stub.
    public RpcC2MReq_LeaveGuild()
        : base((uint)RpcDefine.RPC_C2M_LEAVE_GUILD, new LeaveGuildArg(), new LeaveGuildRes())
    {
    }
    /// <summary>
    /// The timeout is one hour: 3600 * 1000 = 3,600,000 ms.
    /// </summary>
    public static uint sm_dwTimeout = 3600 * 1000;//设置超时1个小时.

    #region 业务代码填充区
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, LeaveGuildArg roArg, LeaveGuildRes roRes)
    {
    }
    #endregion
    public override bool IsCanCache()
    {
        return true;
    }
    public override string GetName()
    {
        return "RpcC2MReq_LeaveGuild";
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
    public override CRpc Create()
    {
        return new RpcC2MReq_LeaveGuild();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as LeaveGuildArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as LeaveGuildArg, roRes as LeaveGuildRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as LeaveGuildArg, roRes as LeaveGuildRes);
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, LeaveGuildArg roArg, LeaveGuildRes roRes)
    {
        // The as operator gives null for a callback that is not a CCore. The PostMessage line then
        // fails with NullReferenceException.
        CCore pCore = pNetworkCallBack as CCore;
        // The message carries only the result code. Reading it from a null roRes throws.
        CLeaveGuildReturnMessage message = new CLeaveGuildReturnMessage(roRes.m_eResult);
        pCore.MessageDispatcher.PostMessage(message);
    }

    /// <summary>
    /// Posts no message, so listeners receive no result when the leave request times out.
    /// </summary>
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, LeaveGuildArg roArg)
    {
    }
}
