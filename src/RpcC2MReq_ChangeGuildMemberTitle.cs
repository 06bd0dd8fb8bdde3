/*
 * Binds protocol type 384 to a request carrying a member ID and title, and to a result carrying a
 * return code. On reply it wraps the code, together with the member ID and title from the original
 * request, into a CChangeGuildMemberTitleMessage and posts it to the core's message dispatcher. It
 * does not check the result code itself, so the message goes out on success and failure alike.
 */
using OBBENOR;

public class RpcC2MReq_ChangeGuildMemberTitle : CRpc
{
    public const uint PROTOCOL_TYPE = 384;

	public RpcC2MReq_ChangeGuildMemberTitle() :base(PROTOCOL_TYPE ,new ChangeGuildMemberTitleArg() ,new ChangeGuildMemberTitleRes())
	{	
	}

	public static uint sm_dwTimeout = 3600000;

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildMemberTitleArg roArg, ChangeGuildMemberTitleRes roRes)
	{


	}

	public override bool IsCanCache()
	{

		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_ChangeGuildMemberTitle";
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_ChangeGuildMemberTitle();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildMemberTitleArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildMemberTitleArg, roRes as ChangeGuildMemberTitleRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildMemberTitleArg, roRes as ChangeGuildMemberTitleRes);
	}

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildMemberTitleArg roArg, ChangeGuildMemberTitleRes roRes)
	{
		GameCore.CCore oCore = pNetworkCallBack as GameCore.CCore;

		// The member ID and title come from roArg rather than roRes, so listeners see the
		// requested values paired with the server's return code.
		core.guild.CChangeGuildMemberTitleMessage oMsg = new core.guild.CChangeGuildMemberTitleMessage(
			roRes.m_eResult
			, roArg.m_qwMemberID
			, roArg.m_eTitle
			);
		oCore.MessageDispatcher.PostMessage(oMsg);

	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildMemberTitleArg roArg)
	{
	}
}
