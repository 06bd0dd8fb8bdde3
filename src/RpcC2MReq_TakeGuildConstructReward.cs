/*
 * Defines the client request to take a guild construct reward, using TakeGuildConstructRewardArg
 * and TakeGuildConstructRewardRes. The generic overrides narrow CData with as and forward to typed
 * overloads; OnCall is empty, and the reply and timeout handlers only cast the callback. Unlike
 * most of these requests, it does not override IsCanCache, so the base behaviour applies.
 */
using OBBENOR;
using GameCore;
using System.Net.Sockets;

public class RpcC2MReq_TakeGuildConstructReward : CRpc
{
    public const uint PROTOCOL_TYPE = 449;

    public RpcC2MReq_TakeGuildConstructReward()
        :base(RpcC2MReq_TakeGuildConstructReward.PROTOCOL_TYPE, new TakeGuildConstructRewardArg(), new TakeGuildConstructRewardRes())
    {
        
    }
    
    /// <summary>
    /// Larger than the 30000 used by the invite and boss requests; it is static, so every instance
    /// shares it.
    /// </summary>
    public static uint sm_dwTimeout = 3600000;

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TakeGuildConstructRewardArg roArg, TakeGuildConstructRewardRes roRes)
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_TakeGuildConstructReward";
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }


    public override CRpc Create()
    {
        return new RpcC2MReq_TakeGuildConstructReward();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as TakeGuildConstructRewardArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as TakeGuildConstructRewardArg, roRes as TakeGuildConstructRewardRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        // If roArg or roRes has another type, the typed OnReply receives null for it.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as TakeGuildConstructRewardArg, roRes as TakeGuildConstructRewardRes);
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TakeGuildConstructRewardArg roArg, TakeGuildConstructRewardRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TakeGuildConstructRewardArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
}
