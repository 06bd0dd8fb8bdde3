/*
 * Defines the client-to-M request that invites a collection member. Each instance carries a fresh
 * InviteCollectionMemberArg and InviteCollectionMemberRes, and Create makes new ones the same way.
 * The untyped CData entry points downcast their arguments and forward them to typed overloads.
 * Those overloads keep no result from a call, reply or timeout.
 */
using OBBENOR;
using GameCore;
public class RpcC2MReq_InviteCollectionMember : CRpc
{
    public const uint PROTOCOL_TYPE = (uint)RpcDefine.RPC_C2M_INVITE_COLLECTION_MEMBER;
    //this is a stub.
    public RpcC2MReq_InviteCollectionMember()
        : base((uint)RpcDefine.RPC_C2M_INVITE_COLLECTION_MEMBER, new InviteCollectionMemberArg(), new InviteCollectionMemberRes())
    {
    }
    /// <summary>
    /// Shared by all instances through GetTimeOut. 30 * 1000 = 30,000, which is 30 seconds in
    /// milliseconds, the same unit as the one-hour value used elsewhere.
    /// </summary>
    public static uint sm_dwTimeout = 30 * 1000;//设置超时30秒

    #region 业务代码填充区
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, InviteCollectionMemberArg roArg, InviteCollectionMemberRes roRes)
    {
    }
    #endregion
    public override bool IsCanCache()
    {
        return true;
    }
    public override string GetName()
    {
        return "RpcC2MReq_InviteCollectionMember";
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
    public override CRpc Create()
    {
        // Each call builds a new object with its own arg and result instances, so nothing is
        // shared between the requests it produces.
        return new RpcC2MReq_InviteCollectionMember();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as InviteCollectionMemberArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        // Both downcasts use as, so a CData of another type reaches the typed OnCall as null
        // instead of throwing.
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as InviteCollectionMemberArg, roRes as InviteCollectionMemberRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as InviteCollectionMemberArg, roRes as InviteCollectionMemberRes);
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, InviteCollectionMemberArg roArg, InviteCollectionMemberRes roRes)
    {
        // The cast throws if the callback object is not a CCore, and nothing else happens on
        // reply.
        CCore pCore = (CCore)pNetworkCallBack;
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, InviteCollectionMemberArg roArg)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }
}
