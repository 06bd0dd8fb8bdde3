/*
 * Defines the client-to-M request that sets the defending hero. It binds RPC_C2M_SET_DEFEND_HERO
 * to SetDefendHeroArg and SetDefendHeroRes, and it routes the base class's CData callbacks through
 * as casts into typed overloads. No local state changes on reply or timeout, and no message is
 * posted from either.
 */
using OBBENOR;
using GameCore;
public class RpcC2MReq_SetDefendHero : CRpc
{
    public const uint PROTOCOL_TYPE = (uint)RpcDefine.RPC_C2M_SET_DEFEND_HERO;
    //this is a stub.
    public RpcC2MReq_SetDefendHero()
        : base((uint)RpcDefine.RPC_C2M_SET_DEFEND_HERO, new SetDefendHeroArg(), new SetDefendHeroRes())
    {
    }
    /// <summary>
    /// 30 * 1000 = 30,000 ms, the wait before OnTimeOut applies.
    /// </summary>
    public static uint sm_dwTimeout = 30 * 1000;//设置超时30秒

    #region 业务代码填充区
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SetDefendHeroArg roArg, SetDefendHeroRes roRes)
    {
    }
    #endregion
    public override bool IsCanCache()
    {
        // Always reports true.
        return true;
    }
    public override string GetName()
    {
        return "RpcC2MReq_SetDefendHero";
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
    public override CRpc Create()
    {
        return new RpcC2MReq_SetDefendHero();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        // A wrong payload type turns into null on its way to the typed OnTimeOut.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as SetDefendHeroArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as SetDefendHeroArg, roRes as SetDefendHeroRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as SetDefendHeroArg, roRes as SetDefendHeroRes);
    }

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SetDefendHeroArg roArg, SetDefendHeroRes roRes)
    {
        // A non-CCore callback makes this cast throw. Otherwise the reply is ignored.
        CCore pCore = (CCore)pNetworkCallBack;
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SetDefendHeroArg roArg)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }
}
