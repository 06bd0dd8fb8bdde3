/*
 * Defines the client-to-M request that sets the head image ID. On reply, a successful result first
 * stores the requested ID in CCore.Account, and then a SetHeadImageMessage is posted in every
 * case. Because of that order, listeners see the updated account when the message reports success.
 * A timeout neither changes the account nor posts a message.
 */
using OBBENOR;
using GameCore;
public class RpcC2MReq_SetHeadImageID : CRpc
{
    public const uint PROTOCOL_TYPE = (uint)RpcDefine.RPC_C2M_SETHEADIMAGEID;
    //this is a stub.
    public RpcC2MReq_SetHeadImageID()
        : base((uint)RpcDefine.RPC_C2M_SETHEADIMAGEID, new SetHeadImageIDArg(), new SetHeadImageIDRes())
    {
    }
    /// <summary>
    /// 5 * 1000 = 5,000 ms, five seconds.
    /// </summary>
    public static uint sm_dwTimeout = 5 * 1000;//设置超时5秒

    #region 业务代码填充区
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SetHeadImageIDArg roArg, SetHeadImageIDRes roRes)
    {
    }
    #endregion
    public override bool IsCanCache()
    {
        return true;
    }
    public override string GetName()
    {
        return "RpcC2MReq_SetHeadImageID";
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
    public override CRpc Create()
    {
        return new RpcC2MReq_SetHeadImageID();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as SetHeadImageIDArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as SetHeadImageIDArg, roRes as SetHeadImageIDRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as SetHeadImageIDArg, roRes as SetHeadImageIDRes);
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SetHeadImageIDArg roArg, SetHeadImageIDRes roRes)
    {
        // The account is updated only on ECRC_SUCCESS. Any other code leaves the old head image in
        // place.
        if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            ((CCore)pNetworkCallBack).Account.SetHeadImage(roArg.m_dwHeadImageID);
        }

        // The ID comes from roArg, the value that was requested, not from the reply. The message
        // is posted for success and failure alike, so listeners must check the result code.
        SetHeadImageMessage msg = new SetHeadImageMessage(roArg.m_dwHeadImageID, roRes.m_eResult);
        ((CCore)pNetworkCallBack).MessageDispatcher.PostMessage(msg);
    }

    /// <summary>
    /// No message is posted and the account is not touched, so a listener gets no outcome for a
    /// timed-out request.
    /// </summary>
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SetHeadImageIDArg roArg)
    {
    }
}
