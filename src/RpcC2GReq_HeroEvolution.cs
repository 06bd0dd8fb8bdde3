/*
 * Requests a hero star evolution and applies the reply to the locally cached hero. On success it
 * looks the hero up by role ID, copies the new star level, and refreshes that hero's notice and
 * the yoke skill notices. It then posts a HeroEvolutionMessage with the role ID and error code,
 * for success and failure alike. Timeouts are ignored.
 */
using System;
using OBBENOR;
using GameCore;

public class RpcC2GReq_HeroEvolution : CRpc
{
    public const UInt32 PROTOCOL_TYPE = 214;

    public RpcC2GReq_HeroEvolution() : base(RpcC2GReq_HeroEvolution.PROTOCOL_TYPE, new HeroEvolutionReqArg(), new HeroEvolutionReqRes()) { }

    static public UInt32 sm_dwTimeout = 5000;

    public void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, HeroEvolutionReqArg roArg, HeroEvolutionReqRes roRes) { }

    public override bool IsCanCache() { return true; }

    public override string GetName()
    {
        return "RpcC2GReq_HeroEvolution";
    }

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2GReq_HeroEvolution();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as HeroEvolutionReqArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as HeroEvolutionReqArg, roRes as HeroEvolutionReqRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as HeroEvolutionReqArg, roRes as HeroEvolutionReqRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, HeroEvolutionReqArg roArg, HeroEvolutionReqRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;

        if (roRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            HeroInfo hero = core.GetAccount().GetSingleHero(roArg.m_dwRoleID);
            // When the account has no such hero, this returns before posting, so listeners get no
            // HeroEvolutionMessage for that reply.
            if (hero == null) return;

            hero.m_wStarLevel = roRes.m_wStarLevel;
            // The hero notice is keyed by template ID here, while the lookup above used the role
            // ID from the request.
            core.NoticeProcessor.UpdateHeroNotice(hero.m_dwTemplateID);
            core.NoticeProcessor.UpdateAllYokeSkillNotice();
        }

        // Posted after the state change, so a listener that reads the hero sees the new star
        // level.
        HeroEvolutionMessage msg = new HeroEvolutionMessage(roArg.m_dwRoleID, roRes.m_eErrCode);
        core.MessageDispatcher.PostMessage(msg);
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, HeroEvolutionReqArg roArg) { }
}
