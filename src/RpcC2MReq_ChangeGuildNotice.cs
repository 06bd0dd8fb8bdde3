/*
 * Binds protocol type 390 to a notice-change request and its result. On reply it builds a
 * CChangeGuildNoticeReturnMessage from the result code and the notice text taken from the request,
 * and posts it to the core's message dispatcher. No guild state is changed here, whatever the
 * code.
 */
using OBBENOR;

public class RpcC2MReq_ChangeGuildNotice : CRpc
{
    public const uint PROTOCOL_TYPE = 390;

	public RpcC2MReq_ChangeGuildNotice() :base(PROTOCOL_TYPE ,new ChangeGuildNoticeArg() ,new ChangeGuildNoticeRes())
	{	
	}

	/// <summary>
	/// GetTimeOut reads this each time it is called, and because it is static, one assignment
	/// changes the timeout for all instances of this RPC.
	/// </summary>
	public static uint sm_dwTimeout = 3600000;

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildNoticeArg roArg, ChangeGuildNoticeRes roRes)
	{


	}

	public override bool IsCanCache()
	{

		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_ChangeGuildNotice";
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_ChangeGuildNotice();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildNoticeArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildNoticeArg, roRes as ChangeGuildNoticeRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildNoticeArg, roRes as ChangeGuildNoticeRes);
	}

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildNoticeArg roArg, ChangeGuildNoticeRes roRes)
	{
		// Requires a GameCore.CCore callback, because the as cast yields null for any other type
		// and oCore is dereferenced two statements later.
		GameCore.CCore oCore = pNetworkCallBack as GameCore.CCore;

		core.guild.CChangeGuildNoticeReturnMessage oMsg = new core.guild.CChangeGuildNoticeReturnMessage(
			roRes.m_eResult
			, roArg.m_strNotice
			);
		oCore.MessageDispatcher.PostMessage(oMsg);

	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildNoticeArg roArg)
	{
	}
}
