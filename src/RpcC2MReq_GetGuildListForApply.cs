/*
 * Asks for the guilds a player can apply to and passes a successful reply to the guild processor.
 * The constructor gives the base class protocol 378 and new argument and result objects. The
 * untyped overrides cast these down with as before calling the typed overloads. The typed call and
 * timeout handlers have empty bodies.
 */
using GameCore;

public class RpcC2MReq_GetGuildListForApply : OBBENOR.CRpc
{
	//内容
	//服务器主动加载公会信息到客户端，用于查询公会.(利用申请加入公会界面)
	public const uint PROTOCOL_TYPE = 378u;
	public RpcC2MReq_GetGuildListForApply()
		: base(378u, new GetGuildListForApplyArg(), new GetGuildListForApplyRes()) { }
	/// <summary>
	/// Static and shared by every instance; 60 * 60 * 1000 gives 3,600,000, which GetTimeOut
	/// returns.
	/// </summary>
	public static uint sm_dwTimeout = 60 * 60 * 1000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildListForApplyArg roArg, GetGuildListForApplyRes roRes) { }
	public override string GetName() { return "RpcC2MReq_GetGuildListForApply"; }
	public override uint GetTimeOut() { return sm_dwTimeout; }
	public override OBBENOR.CRpc Create() { return new RpcC2MReq_GetGuildListForApply(); }
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildListForApplyArg);
	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildListForApplyArg, roRes as GetGuildListForApplyRes);
	}
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildListForApplyArg, roRes as GetGuildListForApplyRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildListForApplyArg roArg, GetGuildListForApplyRes roRes)
    {
		// A reply with any other result code is dropped here, with no processor call and no
		// message posted.
		if(roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			CCore core = pNetworkCallBack as CCore;
			// The guild list and the applied guild ID come from the same reply and go to the
			// processor in one call.
			core.GuildProcessor.LoadGuildForApplyList(roRes.m_oGuilds,roRes.m_oAppliedGuildID);

		}
	}
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildListForApplyArg roArg)	{		}

}
