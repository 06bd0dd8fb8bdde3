/*
 * Asks for group information and passes the reply to the guard processor. The constructor gives
 * the base class protocol 579 and new argument and result objects. The untyped overrides cast
 * these down with as and pass them to the typed overloads. The reply handler does not check the
 * result code before handing the response on.
 */
using GameCore;

public class RpcC2MReq_GetMyGroup : OBBENOR.CRpc
{
	//内容
	//获得帮派信息(自己所在,查看别人所在)
	public const uint PROTOCOL_TYPE = 579u;
	public RpcC2MReq_GetMyGroup()
		: base(579u, new GetMyGroupArg(), new GetMyGroupRes()) { }
	/// <summary>
	/// 30 * 1000 is 30,000; static and shared by every instance.
	/// </summary>
	public static uint sm_dwTimeout = 30 * 1000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetMyGroupArg roArg, GetMyGroupRes roRes) { }
	public override string GetName() { return "RpcC2MReq_GetMyGroup"; }
	public override uint GetTimeOut() { return sm_dwTimeout; }
	public override OBBENOR.CRpc Create() { return new RpcC2MReq_GetMyGroup(); }
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetMyGroupArg);
	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetMyGroupArg, roRes as GetMyGroupRes);
	}
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetMyGroupArg, roRes as GetMyGroupRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetMyGroupArg roArg, GetMyGroupRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;
        // The whole response goes to UpdateMyGroupInfo, including its result code, so the
        // processor receives failure replies too.
        core.GuardProcessor.UpdateMyGroupInfo(roRes);
	}
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetMyGroupArg roArg)
	{
		CCore core = (CCore)pNetworkCallBack;
	}

}
