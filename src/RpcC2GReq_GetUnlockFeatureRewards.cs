/*
 * Claims the reward for an unlocked feature and, on reply, records the requested ID in the
 * account's collection of given unlock-feature IDs. The ID comes from the request argument, not
 * the result. The reply handler adds it without looking at the result's error code. Timeouts
 * change nothing, and the class has no IsCanCache override.
 */
using System;
using OBBENOR;
using GameCore;

public class RpcC2GReq_GetUnlockFeatureRewards : CRpc
{
    public const UInt32 PROTOCOL_TYPE = 820;

    public RpcC2GReq_GetUnlockFeatureRewards() : base(RpcC2GReq_GetUnlockFeatureRewards.PROTOCOL_TYPE, new GetUnlockFeatureRewardsArg(), new GetUnlockFeatureRewardsRes()) { }

    static public UInt32 sm_dwTimeout = 10000;

    public void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetUnlockFeatureRewardsArg roArg, GetUnlockFeatureRewardsRes roRes) { }

    public override string GetName()
    {
        return "RpcC2GReq_GetUnlockFeatureRewards";
    }

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2GReq_GetUnlockFeatureRewards();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetUnlockFeatureRewardsArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetUnlockFeatureRewardsArg, roRes as GetUnlockFeatureRewardsRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetUnlockFeatureRewardsArg, roRes as GetUnlockFeatureRewardsRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetUnlockFeatureRewardsArg roArg, GetUnlockFeatureRewardsRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;
        // For example, a request with m_dwID 7 adds 7 to m_oGivenIDs whenever a reply arrives,
        // whatever roRes holds; how a repeated ID is treated depends on that collection's type.
        core.Account.AccountInfo.m_oAccountMainData.m_oUnlockFeature.m_oGivenIDs.Add(roArg.m_dwID);
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetUnlockFeatureRewardsArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;

    }
}
