/*
 * Defines the client-to-M request that sends mail to a member, carrying SendMailToMemberArg and
 * SendMailToMemberRes under RPC_C2M_SEND_MAIL_TO_MEMBER. Create produces fresh instances, and the
 * CData overrides downcast their arguments and forward them to typed handlers. The reply and
 * timeout handlers only cast the callback to CCore, so the mail result is not propagated anywhere.
 */
using OBBENOR;
using GameCore;
public class RpcC2MReq_SendMailToMember : CRpc
{
    public const uint PROTOCOL_TYPE = (uint)RpcDefine.RPC_C2M_SEND_MAIL_TO_MEMBER;
    //this is a stub.
    public RpcC2MReq_SendMailToMember()
        : base((uint)RpcDefine.RPC_C2M_SEND_MAIL_TO_MEMBER, new SendMailToMemberArg(), new SendMailToMemberRes())
    {
    }
    /// <summary>
    /// 30 * 1000 = 30,000 ms. The field is static, so every instance shares it.
    /// </summary>
    public static uint sm_dwTimeout = 30 * 1000;//设置超时30秒

    #region 业务代码填充区
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SendMailToMemberArg roArg, SendMailToMemberRes roRes)
    {
    }
    #endregion
    public override bool IsCanCache()
    {
        return true;
    }
    public override string GetName()
    {
        return "RpcC2MReq_SendMailToMember";
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
    public override CRpc Create()
    {
        // Gives a new request whose arg and result objects are its own.
        return new RpcC2MReq_SendMailToMember();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as SendMailToMemberArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as SendMailToMemberArg, roRes as SendMailToMemberRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        // Both as casts give null when the CData types do not match, and the typed OnReply ignores
        // them anyway.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as SendMailToMemberArg, roRes as SendMailToMemberRes);
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SendMailToMemberArg roArg, SendMailToMemberRes roRes)
    {
        // Throws InvalidCastException unless the callback is a CCore. The local is unused.
        CCore pCore = (CCore)pNetworkCallBack;
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SendMailToMemberArg roArg)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }
}
