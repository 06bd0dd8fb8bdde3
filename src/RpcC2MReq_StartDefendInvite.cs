/*
 * Defines the client request that starts a defend invite, pairing a StartDefendInviteArg with a
 * StartDefendInviteRes. The CData-typed OnCall, OnReply and OnTimeOut overrides narrow their
 * arguments with as and forward to typed overloads, and Create hands out fresh instances. The
 * typed handlers take no action beyond casting the callback.
 */
using OBBENOR;
using GameCore;
using System.Net.Sockets;

public class RpcC2MReq_StartDefendInvite : CRpc
{
    public const uint PROTOCOL_TYPE = 569;

    public RpcC2MReq_StartDefendInvite()
        :base(RpcC2MReq_StartDefendInvite.PROTOCOL_TYPE, new StartDefendInviteArg(), new StartDefendInviteRes())
    {
        
    }
    
    /// <summary>
    /// Static and public, and GetTimeOut returns it, so assigning it changes the timeout for every
    /// instance.
    /// </summary>
    public static uint sm_dwTimeout = 30000;

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartDefendInviteArg roArg, StartDefendInviteRes roRes)
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2MReq_StartDefendInvite";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }


    public override CRpc Create()
    {
        return new RpcC2MReq_StartDefendInvite();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        // An argument of the wrong type reaches the typed overload as null rather than throwing.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as StartDefendInviteArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as StartDefendInviteArg, roRes as StartDefendInviteRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as StartDefendInviteArg, roRes as StartDefendInviteRes);
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartDefendInviteArg roArg, StartDefendInviteRes roRes)
    {
        // The cast throws InvalidCastException if the callback is not a CCore.
        CCore core = (CCore)pNetworkCallBack;
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartDefendInviteArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
}
