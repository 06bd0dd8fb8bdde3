/*
 * Requests a hero level-up and, on reply, only posts a HeroLevelupMessage with the role ID and
 * error code; no hero data is changed here. It reaches the core through the CSingletonCore
 * singleton rather than the callback argument, so it never casts the callback to CCore.
 */
using System;
using OBBENOR;
using GameCore;

public class RpcC2GReq_HeroLevelup : CRpc
{
    public const UInt32 PROTOCOL_TYPE = 211;

    public RpcC2GReq_HeroLevelup() : base(RpcC2GReq_HeroLevelup.PROTOCOL_TYPE, new HeroLevelupReqArg(), new HeroLevelupReqRes()) { }

    static public UInt32 sm_dwTimeout = 5000;

    public void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, HeroLevelupReqArg roArg, HeroLevelupReqRes roRes) { }

    public override bool IsCanCache() { return true; }

    public override string GetName()
    {
        return "RpcC2GReq_HeroLevelup";
    }

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2GReq_HeroLevelup();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as HeroLevelupReqArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as HeroLevelupReqArg, roRes as HeroLevelupReqRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as HeroLevelupReqArg, roRes as HeroLevelupReqRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, HeroLevelupReqArg roArg, HeroLevelupReqRes roRes)
    {
        // The message is posted for every reply, whatever the error code, and no hero lookup is
        // done.
        HeroLevelupMessage msg = new HeroLevelupMessage(roArg.m_dwRoleID, roRes.m_eErrCode);
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msg);
    }

    /// <summary>
    /// Timeouts post nothing, so listeners hear only about replies.
    /// </summary>
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, HeroLevelupReqArg roArg) { }
}
