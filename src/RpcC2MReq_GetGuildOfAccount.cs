/*
 * Asks for guild data for an account. The constructor gives the base class protocol 467 and new
 * argument and result objects, and the untyped overrides cast these down with as and forward them.
 * IsCanCache is overridden to return true. The typed reply and timeout handlers only cast the
 * callback to CCore and read nothing from the response.
 */
using GameCore;

public class RpcC2MReq_GetGuildOfAccount : OBBENOR.CRpc
{
	//内容
	//获得效验后的公会信息
	public const uint PROTOCOL_TYPE = 467u;
	public RpcC2MReq_GetGuildOfAccount()
		: base(467u, new GetGuildOfAccountArg(), new GetGuildOfAccountRes()) { }
	/// <summary>
	/// Static and shared by every instance; 60 * 60 * 1000 is 3,600,000.
	/// </summary>
	public static uint sm_dwTimeout = 60 * 60 * 1000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildOfAccountArg roArg, GetGuildOfAccountRes roRes) { }
	/// <summary>
	/// Returns true for every instance, since it has no condition.
	/// </summary>
	public override bool IsCanCache() { return true;}
	public override string GetName() { return "RpcC2MReq_GetGuildOfAccount"; }
	public override uint GetTimeOut() { return sm_dwTimeout; }
	public override OBBENOR.CRpc Create() { return new RpcC2MReq_GetGuildOfAccount(); }
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildOfAccountArg);
	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildOfAccountArg, roRes as GetGuildOfAccountRes);
	}
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildOfAccountArg, roRes as GetGuildOfAccountRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildOfAccountArg roArg, GetGuildOfAccountRes roRes)
    {
        // Hard cast: a callback that is not a CCore throws InvalidCastException here instead of
        // giving null.
        CCore core = (CCore)pNetworkCallBack;
	}
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildOfAccountArg roArg)
	{
		CCore core = (CCore)pNetworkCallBack;
	}

}
