/*
 * Asks for the top N ladder accounts on the local server. The constructor gives the base class
 * protocol 459 and new TianTiTopAccount argument and result objects. The untyped overrides cast
 * these down with as and forward them. The typed reply and timeout handlers only cast the callback
 * to CCore and do nothing with the result.
 */
using GameCore;

public class RpcC2MReq_GetLocalServerTianTiTopAccount : OBBENOR.CRpc
{
	//内容
	//从本服中获取天梯前 N 名玩家
	public const uint PROTOCOL_TYPE = 459u;
	public RpcC2MReq_GetLocalServerTianTiTopAccount()
		: base(459u, new TianTiTopAccountArg(), new TianTiTopAccountRes()) { }
	/// <summary>
	/// 10 * 1000 is 10,000; static, so one value serves every instance.
	/// </summary>
	public static uint sm_dwTimeout = 10 * 1000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TianTiTopAccountArg roArg, TianTiTopAccountRes roRes) { }
	public override string GetName() { return "RpcC2MReq_GetLocalServerTianTiTopAccount"; }
	public override uint GetTimeOut() { return sm_dwTimeout; }
	public override OBBENOR.CRpc Create() { return new RpcC2MReq_GetLocalServerTianTiTopAccount(); }
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as TianTiTopAccountArg);
	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as TianTiTopAccountArg, roRes as TianTiTopAccountRes);
	}
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as TianTiTopAccountArg, roRes as TianTiTopAccountRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TianTiTopAccountArg roArg, TianTiTopAccountRes roRes)
    {
        // Hard cast: a callback of another type throws InvalidCastException.
        CCore core = (CCore)pNetworkCallBack;
	}
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TianTiTopAccountArg roArg)
	{
		CCore core = (CCore)pNetworkCallBack;
	}

}
