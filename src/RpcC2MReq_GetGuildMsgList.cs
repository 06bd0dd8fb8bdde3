/*
 * Gets the guild message list and loads it into the guild processor when the reply reports
 * success. The constructor gives the base class protocol 392 and new argument and result objects.
 * The untyped overrides cast these down with as and pass them to the typed overloads. The typed
 * call and timeout handlers do nothing.
 */
using GameCore;

public class RpcC2MReq_GetGuildMsgList : OBBENOR.CRpc
{
	//内容
	//服务器主动加载公会留言列表到客户端
	public const uint PROTOCOL_TYPE = 392u;
	public RpcC2MReq_GetGuildMsgList()
		: base(392u, new GetGuildMsgListArg(), new GetGuildMsgListRes()) { }
	/// <summary>
	/// One static value for every instance; 60 * 60 * 1000 gives 3,600,000.
	/// </summary>
	public static uint sm_dwTimeout = 60 * 60 * 1000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildMsgListArg roArg, GetGuildMsgListRes roRes) { }
	public override string GetName() { return "RpcC2MReq_GetGuildMsgList"; }
	public override uint GetTimeOut() { return sm_dwTimeout; }
	public override OBBENOR.CRpc Create() { return new RpcC2MReq_GetGuildMsgList(); }
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildMsgListArg);
	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildMsgListArg, roRes as GetGuildMsgListRes);
	}
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildMsgListArg, roRes as GetGuildMsgListRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildMsgListArg roArg, GetGuildMsgListRes roRes)
    {
		// Replies without success are ignored, so LoadGuildMsgList only ever gets data from a
		// successful reply.
		if(roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			// For a callback of another type, as yields null and the next line then throws
			// NullReferenceException.
			CCore core = pNetworkCallBack as CCore;
			core.GuildProcessor.LoadGuildMsgList(roRes.m_oMsgList);
		}
	}
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildMsgListArg roArg)	{		}

}
