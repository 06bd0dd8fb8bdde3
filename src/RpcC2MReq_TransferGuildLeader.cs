/*
 * Defines the client request to transfer guild leadership, pairing TransferGuildLeaderArg with
 * TransferGuildLeaderRes. When the reply arrives, its result code is wrapped in a
 * CTransferGuildLeaderReturnMessage and posted through the core's MessageDispatcher; a timeout
 * posts nothing. The CData overrides narrow their arguments with as before forwarding them.
 */
using OBBENOR;
using GameCore;
using System.Net.Sockets;
using core.guild;

public class RpcC2MReq_TransferGuildLeader : CRpc
{
    public const uint PROTOCOL_TYPE = 385;

    public RpcC2MReq_TransferGuildLeader()
        :base(RpcC2MReq_TransferGuildLeader.PROTOCOL_TYPE, new TransferGuildLeaderArg(), new TransferGuildLeaderRes())
    {
        
    }
    
    public static uint sm_dwTimeout = 3600000;

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TransferGuildLeaderArg roArg, TransferGuildLeaderRes roRes)
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2MReq_TransferGuildLeader";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }


    public override CRpc Create()
    {
        return new RpcC2MReq_TransferGuildLeader();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as TransferGuildLeaderArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as TransferGuildLeaderArg, roRes as TransferGuildLeaderRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as TransferGuildLeaderArg, roRes as TransferGuildLeaderRes);
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TransferGuildLeaderArg roArg, TransferGuildLeaderRes roRes)
    {
        // The as cast gives null for a callback that is not a CCore, and the dispatch below would
        // then throw NullReferenceException.
        CCore core = pNetworkCallBack as CCore;
        // roRes must be non-null here; a mismatched type from the generic OnReply arrives as null
        // and fails on this access.
        CTransferGuildLeaderReturnMessage rpcMsg = new CTransferGuildLeaderReturnMessage(roRes.m_eResult);
        core.MessageDispatcher.PostMessage(rpcMsg);
    }

    /// <summary>
    /// Empty, so on timeout no message is posted and listeners for the return message receive
    /// nothing.
    /// </summary>
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TransferGuildLeaderArg roArg)
    {
    }
}
