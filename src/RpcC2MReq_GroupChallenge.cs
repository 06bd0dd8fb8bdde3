/*
 * Sends a challenge to a group. The constructor gives the base class protocol 595 and new argument
 * and result objects. The untyped overrides cast these down with as and forward them to the typed
 * overloads. IsCanCache is overridden to return true. The typed reply and timeout handlers only
 * cast the callback to CCore and read nothing from the result.
 */
using GameCore;

public class RpcC2MReq_GroupChallenge : OBBENOR.CRpc
{
	//内容
	//帮派内斗 挑战某个帮派
	public const uint PROTOCOL_TYPE = 595u;
	public RpcC2MReq_GroupChallenge()
		: base(595u, new GroupChallengeArg(), new GroupChallengeRes()) { }
	/// <summary>
	/// 30*1000 is 30,000; static and shared by every instance.
	/// </summary>
	public static uint sm_dwTimeout = 30*1000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GroupChallengeArg roArg, GroupChallengeRes roRes) { }
	/// <summary>
	/// Returns true unconditionally for every instance.
	/// </summary>
	public override bool IsCanCache() { return true;}
	public override string GetName() { return "RpcC2MReq_GroupChallenge"; }
	public override uint GetTimeOut() { return sm_dwTimeout; }
	public override OBBENOR.CRpc Create() { return new RpcC2MReq_GroupChallenge(); }
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GroupChallengeArg);
	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GroupChallengeArg, roRes as GroupChallengeRes);
	}
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GroupChallengeArg, roRes as GroupChallengeRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GroupChallengeArg roArg, GroupChallengeRes roRes)
    {
        // Hard cast: a callback that is not a CCore throws InvalidCastException.
        CCore core =(CCore)pNetworkCallBack;
	}
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GroupChallengeArg roArg)
	{
		CCore core =(CCore)pNetworkCallBack;
	}

}
