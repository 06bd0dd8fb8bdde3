/*
 * Sends a guild lookup by name and turns the reply into a guild message for the client's message
 * dispatcher. The constructor gives the base class protocol 404 and new argument and result
 * objects. The untyped overrides cast those objects down with as and pass them to the typed
 * overloads, where the work is done. On success the message wraps the result data. On any other
 * result code it wraps null, so listeners get a message in both cases.
 */
using GameCore;

public class RpcC2MReq_GetGuildForApplyDataByName : OBBENOR.CRpc
{
	//内容
	//服务器主动加载公会信息到客户端，用于查询公会.(利用申请加入公会界面)
	public const uint PROTOCOL_TYPE = 404u;
	public RpcC2MReq_GetGuildForApplyDataByName()
		: base(404u, new GetGuildForApplyDataByNameArg(), new GetGuildForApplyDataByNameRes()) { }
	/// <summary>
	/// Static and writable, so one change applies to every instance; 60 * 60 * 1000 is 3,600,000,
	/// well within uint range.
	/// </summary>
	public static uint sm_dwTimeout = 60 * 60 * 1000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildForApplyDataByNameArg roArg, GetGuildForApplyDataByNameRes roRes) { }
	public override string GetName() { return "RpcC2MReq_GetGuildForApplyDataByName"; }
	public override uint GetTimeOut() { return sm_dwTimeout; }
	/// <summary>
	/// Factory method: each call returns a new instance, and the constructor gives it its own new
	/// argument and result objects.
	/// </summary>
	public override OBBENOR.CRpc Create() { return new RpcC2MReq_GetGuildForApplyDataByName(); }
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildForApplyDataByNameArg);
	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildForApplyDataByNameArg, roRes as GetGuildForApplyDataByNameRes);
	}
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildForApplyDataByNameArg, roRes as GetGuildForApplyDataByNameRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildForApplyDataByNameArg roArg, GetGuildForApplyDataByNameRes roRes)
    {
		// If the callback is not a CCore, as gives null here and the PostMessage call below throws
		// NullReferenceException.
		CCore core = pNetworkCallBack as CCore;
		core.guild.CGuildForApplyByNameReturnMessage m =  null;
		if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			m = new core.guild.CGuildForApplyByNameReturnMessage(roRes.m_oData);
		}
		else
		{
			m = new core.guild.CGuildForApplyByNameReturnMessage(null);
		}
        core.MessageDispatcher.PostMessage(m);
	}
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildForApplyDataByNameArg roArg)	{		}

}
