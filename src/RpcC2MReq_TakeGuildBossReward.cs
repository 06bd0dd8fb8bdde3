/*
 * Defines the client request to take a guild boss reward, built from TakeGuildBossRewardArg and
 * TakeGuildBossRewardRes. The generic overrides narrow their CData arguments with as and pass them
 * to typed overloads. OnCall is empty, and the reply and timeout handlers only cast the callback
 * to CCore.
 */
using OBBENOR;
using GameCore;
using System.Net.Sockets;

public class RpcC2MReq_TakeGuildBossReward : CRpc
{
    public const uint PROTOCOL_TYPE = 728;

    /// <summary>
    /// The base receives the type number plus blank argument and result objects for this request.
    /// </summary>
    public RpcC2MReq_TakeGuildBossReward()
        :base(RpcC2MReq_TakeGuildBossReward.PROTOCOL_TYPE, new TakeGuildBossRewardArg(), new TakeGuildBossRewardRes())
    {
        
    }
    
    public static uint sm_dwTimeout = 30000;

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TakeGuildBossRewardArg roArg, TakeGuildBossRewardRes roRes)
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2MReq_TakeGuildBossReward";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }


    /// <summary>
    /// Returns a new, independent request each time it is called.
    /// </summary>
    public override CRpc Create()
    {
        return new RpcC2MReq_TakeGuildBossReward();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as TakeGuildBossRewardArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as TakeGuildBossRewardArg, roRes as TakeGuildBossRewardRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as TakeGuildBossRewardArg, roRes as TakeGuildBossRewardRes);
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TakeGuildBossRewardArg roArg, TakeGuildBossRewardRes roRes)
    {
        // Throws InvalidCastException for a callback that is not a CCore; nothing else is done
        // with the reply.
        CCore core = (CCore)pNetworkCallBack;
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TakeGuildBossRewardArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
}
