/*
 * Asks for recommended friends and loads the returned list into the friend processor. The
 * constructor gives the base class protocol 311 and new argument and result objects. The untyped
 * overrides cast these down with as and pass them to the typed overloads. The reply handler does
 * not check the result code.
 */
using GameCore;

public class RpcC2MReq_GetRecommandFriends : OBBENOR.CRpc
{
	//内容
	//请求推荐好友
	public const uint PROTOCOL_TYPE = 311u;
	public RpcC2MReq_GetRecommandFriends()
		: base(311u, new GetRecommandFriendsArg(), new GetRecommandFriendsRes()) { }
	/// <summary>
	/// 5 * 1000 is 5,000, the shortest timeout among these RPCs; static and shared.
	/// </summary>
	public static uint sm_dwTimeout = 5 * 1000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetRecommandFriendsArg roArg, GetRecommandFriendsRes roRes) { }
	public override string GetName() { return "RpcC2MReq_GetRecommandFriends"; }
	public override uint GetTimeOut() { return sm_dwTimeout; }
	public override OBBENOR.CRpc Create() { return new RpcC2MReq_GetRecommandFriends(); }
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetRecommandFriendsArg);
	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetRecommandFriendsArg, roRes as GetRecommandFriendsRes);
	}
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetRecommandFriendsArg, roRes as GetRecommandFriendsRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetRecommandFriendsArg roArg, GetRecommandFriendsRes roRes)
    {
		// If the callback is not a CCore, as yields null and the next line throws
		// NullReferenceException.
		CCore core = pNetworkCallBack as CCore;
        // The list is loaded whatever the result code, so a failed reply passes whatever list it
        // holds.
        core.FriendProcessor.LoadRecommandedFriends(roRes.m_oRecommandFriendsList);
	}
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetRecommandFriendsArg roArg)	{		}

}
