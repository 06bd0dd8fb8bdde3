/*
 * Defines the client-to-M request that sets the player's sex. On reply, the requested m_eSex from
 * the argument is written to CCore.Account only when the result is ECRC_SUCCESS. After that, a
 * SetSexMessage carrying the same value and the result code is posted whatever the outcome. The
 * timeout handler does nothing, and the remaining members bind payload types and forward the CData
 * callbacks.
 */
using OBBENOR;
using GameCore;
public class RpcC2MReq_SetSex : CRpc
{
    public const uint PROTOCOL_TYPE = (uint)RpcDefine.RPC_C2M_SETSEX;
    //this is a stub.
    public RpcC2MReq_SetSex()
        : base((uint)RpcDefine.RPC_C2M_SETSEX, new SetSexArg(), new SetSexRes())
    {
    }
    /// <summary>
    /// Five seconds: 5 * 1000 = 5,000 ms.
    /// </summary>
    public static uint sm_dwTimeout = 5 * 1000;//设置超时5秒

    #region 业务代码填充区
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SetSexArg roArg, SetSexRes roRes)
    {
    }
    #endregion
    public override bool IsCanCache()
    {
        return true;
    }
    public override string GetName()
    {
        return "RpcC2MReq_SetSex";
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
    public override CRpc Create()
    {
        return new RpcC2MReq_SetSex();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as SetSexArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as SetSexArg, roRes as SetSexRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as SetSexArg, roRes as SetSexRes);
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SetSexArg roArg, SetSexRes roRes)
    {
        // Failure codes skip the account update, so the stored sex stays as it was.
        if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            ((CCore)pNetworkCallBack).Account.SetSex(roArg.m_eSex);
        }

        // Posted after the update for every result. The sex comes from the request argument, and
        // the result code tells success from failure.
        SetSexMessage msg = new SetSexMessage(roArg.m_eSex, roRes.m_eResult);
        ((CCore)pNetworkCallBack).MessageDispatcher.PostMessage(msg);
    }

    /// <summary>
    /// Posts no message and changes no state when the request times out.
    /// </summary>
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SetSexArg roArg)
    {
    }
}
