/*
 * Defines the client request that starts a group invite, with StartGroupInviteArg as its argument
 * and StartGroupInviteRes as its result. Its CData-typed overrides cast with as and delegate to
 * overloads taking the concrete types, and Create returns a new instance. Neither the reply nor
 * the timeout handler does anything beyond casting the callback.
 */
using OBBENOR;
using GameCore;
using System.Net.Sockets;

public class RpcC2MReq_StartGroupInvite : CRpc
{
    public const uint PROTOCOL_TYPE = 558;

    public RpcC2MReq_StartGroupInvite()
        :base(RpcC2MReq_StartGroupInvite.PROTOCOL_TYPE, new StartGroupInviteArg(), new StartGroupInviteRes())
    {
        
    }
    
    /// <summary>
    /// Shared by all instances and returned by GetTimeOut, so assigning it changes what every
    /// instance reports.
    /// </summary>
    public static uint sm_dwTimeout = 30000;

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartGroupInviteArg roArg, StartGroupInviteRes roRes)
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2MReq_StartGroupInvite";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }


    public override CRpc Create()
    {
        return new RpcC2MReq_StartGroupInvite();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as StartGroupInviteArg);
    }

    /// <summary>
    /// The as cast yields null on a type mismatch, so the typed OnCall may receive null arguments.
    /// </summary>
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as StartGroupInviteArg, roRes as StartGroupInviteRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as StartGroupInviteArg, roRes as StartGroupInviteRes);
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartGroupInviteArg roArg, StartGroupInviteRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, StartGroupInviteArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
}
