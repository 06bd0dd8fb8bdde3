/*
 * Asks the server to teach a hero a kungfu at a given position. On success it replaces the hero's
 * kungfu info with the one in the reply, then refreshes that hero's notice. It then posts a
 * LearnKungfuMessage with the role ID, the requested kungfu position and the error code, for both
 * outcomes. Timeouts do nothing, and the class has no IsCanCache override.
 */
using System;
using OBBENOR;
using GameCore;

public class RpcC2GReq_LearnKungfu : CRpc
{
    public const UInt32 PROTOCOL_TYPE = 208;

    public RpcC2GReq_LearnKungfu() : base(RpcC2GReq_LearnKungfu.PROTOCOL_TYPE, new LearnKungfuReqArg(), new LearnKungfuReqRes()) { }

    static public UInt32 sm_dwTimeout = 5000;

    public void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, LearnKungfuReqArg roArg, LearnKungfuReqRes roRes) { }

    public override string GetName()
    {
        return "RpcC2GReq_LearnKungfu";
    }

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2GReq_LearnKungfu();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as LearnKungfuReqArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as LearnKungfuReqArg, roRes as LearnKungfuReqRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as LearnKungfuReqArg, roRes as LearnKungfuReqRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, LearnKungfuReqArg roArg, LearnKungfuReqRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;

        if (roRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            HeroInfo hero = core.GetAccount().GetSingleHero(roArg.m_dwRoleID);
            // When no hero matches the role ID, the handler returns early and posts no
            // LearnKungfuMessage.
            if (hero == null) return;

            // This is a whole assignment: the hero's kungfu info is replaced by the reply's, not
            // merged with it.
            hero.m_oKungfuInfo = roRes.m_oKungfuInfo;

            core.NoticeProcessor.UpdateHeroNotice(roArg.m_dwRoleID);
        }

        // The position comes from the request argument; the handler reads only the error code and
        // kungfu info from the result.
        LearnKungfuMessage msg = new LearnKungfuMessage(roArg.m_dwRoleID, roArg.m_eKungfuPos, roRes.m_eErrCode);
        core.MessageDispatcher.PostMessage(msg);
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, LearnKungfuReqArg roArg) { }
}
