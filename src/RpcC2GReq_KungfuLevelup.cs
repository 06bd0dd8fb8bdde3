/*
 * Requests a kungfu level-up for one hero and applies a successful reply to the cached hero. It
 * clears the hero's kungfu info, stores the new kungfu level, and refreshes the suit notice for
 * that role. It then posts a KungfuLevelupMessage with the role ID and error code, for success and
 * failure alike. Timeouts do nothing.
 */
using System;
using OBBENOR;
using GameCore;

public class RpcC2GReq_KungfuLevelup : CRpc
{
    public const UInt32 PROTOCOL_TYPE = 209;

    public RpcC2GReq_KungfuLevelup() : base(RpcC2GReq_KungfuLevelup.PROTOCOL_TYPE, new KungfuLevelupReqArg(), new KungfuLevelupReqRes()) { }

    static public UInt32 sm_dwTimeout = 5000;

    public void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, KungfuLevelupReqArg roArg, KungfuLevelupReqRes roRes) { }

    public override bool IsCanCache() { return true; }

    public override string GetName()
    {
        return "RpcC2GReq_KungfuLevelup";
    }

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2GReq_KungfuLevelup();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as KungfuLevelupReqArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as KungfuLevelupReqArg, roRes as KungfuLevelupReqRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as KungfuLevelupReqArg, roRes as KungfuLevelupReqRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, KungfuLevelupReqArg roArg, KungfuLevelupReqRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;

        if (roRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            HeroInfo hero = core.GetAccount().GetSingleHero(roArg.m_dwRoleID);
            // When the hero is missing, this returns before the message is posted, so no
            // KungfuLevelupMessage goes out for that reply.
            if (hero == null) return;

            // Clear runs before the new level is stored, leaving the hero's kungfu info empty at
            // the new level.
            hero.m_oKungfuInfo.Clear();
            hero.m_wKungfuLevel = roRes.m_wKungfuLevel;

            // The suit notice refresh comes after both changes, so it sees the cleared info and
            // the new level.
            core.NoticeProcessor.UpdateSuitNotice(roArg.m_dwRoleID);
        }

        KungfuLevelupMessage msg = new KungfuLevelupMessage(roArg.m_dwRoleID, roRes.m_eErrCode);
        core.MessageDispatcher.PostMessage(msg);
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, KungfuLevelupReqArg roArg) { }
}
