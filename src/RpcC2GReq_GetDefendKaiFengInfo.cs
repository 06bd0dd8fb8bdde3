/*
 * Requests the defend-KaiFeng information. On reply, it passes the result to the core's guard
 * object and then refreshes the guild defend-KaiFeng notice. The constructor gives CRpc the
 * protocol number and fresh argument and result objects. The CData overrides narrow those objects
 * to the concrete types with as, so an object of another type arrives as null. Timeouts and
 * incoming calls change nothing.
 */
using System;
using OBBENOR;
using GameCore;

public class RpcC2GReq_GetDefendKaiFengInfo : CRpc
{
    public const UInt32 PROTOCOL_TYPE = 693;

    public RpcC2GReq_GetDefendKaiFengInfo() : base(RpcC2GReq_GetDefendKaiFengInfo.PROTOCOL_TYPE, new GetDefendKaiFengInfoArg(), new GetDefendKaiFengInfoRes()) { }

    /// <summary>
    /// Static and writable, so changing it alters what GetTimeOut returns for every instance of
    /// this class.
    /// </summary>
    static public UInt32 sm_dwTimeout = 30000;

    public void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetDefendKaiFengInfoArg roArg, GetDefendKaiFengInfoRes roRes) { }

    public override bool IsCanCache() { return true; }

    public override string GetName()
    {
        return "RpcC2GReq_GetDefendKaiFengInfo";
    }

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2GReq_GetDefendKaiFengInfo();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengInfoArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengInfoArg, roRes as GetDefendKaiFengInfoRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengInfoArg, roRes as GetDefendKaiFengInfoRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetDefendKaiFengInfoArg roArg, GetDefendKaiFengInfoRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;

        // The guard is updated before the notice refresh, so the refresh runs after the new reply
        // has been stored.
        core.GetGuard().UpdateDefendKaiFendInfo(roRes);
        core.NoticeProcessor.UpdateGuildDefendKaifengNotice();
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetDefendKaiFengInfoArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;

    }
}
