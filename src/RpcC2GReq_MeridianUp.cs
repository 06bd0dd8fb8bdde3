/*
 * Requests a meridian upgrade for one hero and handles the reply through the CSingletonCore
 * singleton. Four result codes count as success: air success, acupoint success, meridian success
 * and meridian full. For these, the hero's meridian info is replaced by the reply's changed
 * attributes and the real air cost is deducted. It then posts a MeridianRelatedMessage and
 * refreshes that role's meridian notice, for success and failure alike. Timeouts do nothing.
 */
using System;
using OBBENOR;
using GameCore;

public class RpcC2GReq_MeridianUp : CRpc
{
    public const UInt32 PROTOCOL_TYPE = 420;

    public RpcC2GReq_MeridianUp() : base(RpcC2GReq_MeridianUp.PROTOCOL_TYPE, new MeridianUpReqArg(), new MeridianUpReqRes()) { }

    static public UInt32 sm_dwTimeout = 5000;

    public void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, MeridianUpReqArg roArg, MeridianUpReqRes roRes) { }

    public override string GetName()
    {
        return "RpcC2GReq_MeridianUp";
    }

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2GReq_MeridianUp();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as MeridianUpReqArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as MeridianUpReqArg, roRes as MeridianUpReqRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as MeridianUpReqArg, roRes as MeridianUpReqRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, MeridianUpReqArg roArg, MeridianUpReqRes roRes)
    {
        // ECRC_MERIDIAN_FULL is in the accepted set, so a full meridian still takes the reply's
        // attributes and has its cost deducted.
        if (roRes.m_eErrCode == ECliRetCode.ECRC_MERIDIAN_AIR_SUCCESS || roRes.m_eErrCode == ECliRetCode.ECRC_MERIDIAN_ACUPOINT_SUCCESS
            || roRes.m_eErrCode == ECliRetCode.ECRC_MERIDIAN_SUCCESS || roRes.m_eErrCode == ECliRetCode.ECRC_MERIDIAN_FULL)
        {
            HeroInfo hero = CSingletonCore.Instance().Core.GetAccount().GetSingleHero(roArg.m_dwRoleID);
            // When the hero is missing, this returns here and skips both the message and the
            // notice refresh below.
            if (hero == null) return;
            // For the deduction below, an m_nMeridianAir of 100 with an
            // m_wRealCostMeridianAirNumber of 30 leaves 70.
            hero.m_oMeridianInfo = roRes.m_oAttributeChangedInfo;
            // The cost is subtracted from the hero's meridian air total.
            hero.m_nMeridianAir -= roRes.m_wRealCostMeridianAirNumber;
        }

        MeridianRelatedMessage msg = new MeridianRelatedMessage(roArg.m_dwRoleID, roRes.m_eErrCode);
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msg);
        CSingletonCore.Instance().Core.NoticeProcessor.UpdateMeridianNotice(roArg.m_dwRoleID);
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, MeridianUpReqArg roArg) { }
}
