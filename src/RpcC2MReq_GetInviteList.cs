/*
 * Asks for the list of pending invites. The constructor gives the base class protocol 578 and new
 * argument and result objects. The untyped overrides cast these down with as and forward them to
 * the typed overloads. The typed reply and timeout handlers only cast the callback to CCore and
 * read nothing from the result.
 */
using GameCore;

public class RpcC2MReq_GetInviteList : OBBENOR.CRpc
{
	//内容
	//获得需要回复的好友邀请列表
	public const uint PROTOCOL_TYPE = 578u;
	public RpcC2MReq_GetInviteList()
		: base(578u, new GetInviteListArg(), new GetInviteListRes()) { }
	/// <summary>
	/// 30 * 1000 is 30,000; static, so it is shared by every instance of this class.
	/// </summary>
	public static uint sm_dwTimeout = 30 * 1000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetInviteListArg roArg, GetInviteListRes roRes) { }
	public override string GetName() { return "RpcC2MReq_GetInviteList"; }
	public override uint GetTimeOut() { return sm_dwTimeout; }
	public override OBBENOR.CRpc Create() { return new RpcC2MReq_GetInviteList(); }
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{
		// If roArg is some other CData type, as passes null on to the typed overload.
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetInviteListArg);
	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetInviteListArg, roRes as GetInviteListRes);
	}
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetInviteListArg, roRes as GetInviteListRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetInviteListArg roArg, GetInviteListRes roRes)
    {
        // Hard cast: a callback that is not a CCore throws InvalidCastException.
        CCore core = (CCore)pNetworkCallBack;
	}
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetInviteListArg roArg)
	{
		CCore core = (CCore)pNetworkCallBack;
	}

}
