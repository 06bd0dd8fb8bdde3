/*
 * Sends the defend-KaiFeng special reward request under protocol 692 and accepts the reply without
 * changing client state. The reply and timeout handlers only cast the callback to CCore. The
 * constructor gives the base class fresh argument and result objects, and Create builds another
 * such instance. The CData overrides forward to the typed overloads through as casts.
 */
using System;
using OBBENOR;
using GameCore;

public class RpcC2GReq_GetDefendKaiFengSpecialReward : CRpc
{
    public const UInt32 PROTOCOL_TYPE = 692;

    public RpcC2GReq_GetDefendKaiFengSpecialReward() : base(RpcC2GReq_GetDefendKaiFengSpecialReward.PROTOCOL_TYPE, new GetDefendKaiFengSpecialRewardArg(), new GetDefendKaiFengSpecialRewardRes()) { }

    static public UInt32 sm_dwTimeout = 30000;

    public void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetDefendKaiFengSpecialRewardArg roArg, GetDefendKaiFengSpecialRewardRes roRes) { }

    /// <summary>
    /// Answers true to the base class's caching query; request classes here without this override
    /// keep CRpc's default.
    /// </summary>
    public override bool IsCanCache() { return true; }

    public override string GetName()
    {
        return "RpcC2GReq_GetDefendKaiFengSpecialReward";
    }

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2GReq_GetDefendKaiFengSpecialReward();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengSpecialRewardArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengSpecialRewardArg, roRes as GetDefendKaiFengSpecialRewardRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengSpecialRewardArg, roRes as GetDefendKaiFengSpecialRewardRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetDefendKaiFengSpecialRewardArg roArg, GetDefendKaiFengSpecialRewardRes roRes)
    {
        // The cast throws InvalidCastException when the callback is not a CCore, even though the
        // result is never used.
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetDefendKaiFengSpecialRewardArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;

    }
}
