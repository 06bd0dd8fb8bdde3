/*
 * Requests a kungfu compound and, on reply, posts a KungfuCompoundMessage with the kungfu ID from
 * the request and the returned error code. No local data is changed, and the message goes out for
 * success and failure alike. The core is reached through the CSingletonCore singleton rather than
 * the callback. Timeouts do nothing.
 */
using System;
using OBBENOR;
using GameCore;

public class RpcC2GReq_KungfuCompound : CRpc
{
    public const UInt32 PROTOCOL_TYPE = 210;

    public RpcC2GReq_KungfuCompound() : base(RpcC2GReq_KungfuCompound.PROTOCOL_TYPE, new KungfuCompoundReqArg(), new KungfuCompoundReqRes()) { }

    static public UInt32 sm_dwTimeout = 5000;

    public void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, KungfuCompoundReqArg roArg, KungfuCompoundReqRes roRes) { }

    /// <summary>
    /// Returns true to the base class's caching query, as the hero level-up and evolution requests
    /// also do.
    /// </summary>
    public override bool IsCanCache() { return true; }

    public override string GetName()
    {
        return "RpcC2GReq_KungfuCompound";
    }

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2GReq_KungfuCompound();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as KungfuCompoundReqArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as KungfuCompoundReqArg, roRes as KungfuCompoundReqRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as KungfuCompoundReqArg, roRes as KungfuCompoundReqRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, KungfuCompoundReqArg roArg, KungfuCompoundReqRes roRes)
    {
        // Only the error code is read from the result; the kungfu ID comes from the argument that
        // was sent.
        KungfuCompoundMessage msg = new KungfuCompoundMessage(roArg.m_dwKungfuID, roRes.m_eErrCode);
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msg);
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, KungfuCompoundReqArg roArg) { }
}
