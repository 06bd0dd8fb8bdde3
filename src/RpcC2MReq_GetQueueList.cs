/*
 * Asks for a queue list by queue name. The constructor gives the base class protocol 297 and new
 * argument and result objects. The untyped overrides cast these down with as and forward them. The
 * typed call, reply and timeout handlers all have empty bodies, so nothing in this class reads the
 * response.
 */
using GameCore;

public class RpcC2MReq_GetQueueList : OBBENOR.CRpc
{
	//内容
	//根据队列名获取队列列表
	public const uint PROTOCOL_TYPE = 297u;
	public RpcC2MReq_GetQueueList()
		: base(297u, new GetQueueListArg(), new GetQueueListRes()) { }
	/// <summary>
	/// 10 * 1000 is 10,000; static, so changing it affects every instance.
	/// </summary>
	public static uint sm_dwTimeout = 10 * 1000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetQueueListArg roArg, GetQueueListRes roRes) { }
	public override string GetName() { return "RpcC2MReq_GetQueueList"; }
	public override uint GetTimeOut() { return sm_dwTimeout; }
	/// <summary>
	/// Each call returns a new instance with its own argument and result objects.
	/// </summary>
	public override OBBENOR.CRpc Create() { return new RpcC2MReq_GetQueueList(); }
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetQueueListArg);
	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetQueueListArg, roRes as GetQueueListRes);
	}
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetQueueListArg, roRes as GetQueueListRes);
	}

	/// <summary>
	/// The reply is not read here, so the queue data in roRes is not passed on.
	/// </summary>
	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetQueueListArg roArg, GetQueueListRes roRes)	{		}
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetQueueListArg roArg)	{		}

}
