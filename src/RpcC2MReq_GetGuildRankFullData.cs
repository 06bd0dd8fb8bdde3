/*
 * Asks for fuller guild ranking data. The constructor gives the base class protocol 445 and new
 * argument and result objects. The untyped overrides cast these down with as and pass them on to
 * the typed overloads. The typed reply and timeout handlers only cast the callback to CCore, so
 * nothing from the response is used here.
 */
using GameCore;

public class RpcC2MReq_GetGuildRankFullData : OBBENOR.CRpc
{
	//内容
	//帮派内斗查看帮派排行列表时，取得更详细的显示信息
	public const uint PROTOCOL_TYPE = 445u;
	public RpcC2MReq_GetGuildRankFullData()
		: base(445u, new GetGuildRankFullDataArg(), new GetGuildRankFullDataRes()) { }
	/// <summary>
	/// Static and shared by every instance; 60 * 60 * 1000 is 3,600,000.
	/// </summary>
	public static uint sm_dwTimeout = 60 * 60 * 1000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildRankFullDataArg roArg, GetGuildRankFullDataRes roRes) { }
	public override string GetName() { return "RpcC2MReq_GetGuildRankFullData"; }
	public override uint GetTimeOut() { return sm_dwTimeout; }
	/// <summary>
	/// Each call builds a new instance with its own argument and result objects.
	/// </summary>
	public override OBBENOR.CRpc Create() { return new RpcC2MReq_GetGuildRankFullData(); }
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildRankFullDataArg);
	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildRankFullDataArg, roRes as GetGuildRankFullDataRes);
	}
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildRankFullDataArg, roRes as GetGuildRankFullDataRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildRankFullDataArg roArg, GetGuildRankFullDataRes roRes)
    {
        // Hard cast: a non-CCore callback throws InvalidCastException instead of yielding null.
        CCore core = (CCore)pNetworkCallBack;
	}
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildRankFullDataArg roArg)
	{
		CCore core = (CCore)pNetworkCallBack;
	}

}
