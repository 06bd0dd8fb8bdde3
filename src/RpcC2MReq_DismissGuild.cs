/*
 * Binds protocol type 386 to a guild-dismiss request and its result. On reply, a success code
 * calls the guild processor's SetNoGuild. Then a CDismissGuildReturnMessage with the code is
 * posted to the message dispatcher, whether or not the request succeeded.
 */
using OBBENOR;

public class RpcC2MReq_DismissGuild : CRpc
{
    public const uint PROTOCOL_TYPE = 386;

	public RpcC2MReq_DismissGuild() :base(PROTOCOL_TYPE ,new DismissGuildArg() ,new DismissGuildRes())
	{	
	}

	public static uint sm_dwTimeout = 3600000;

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DismissGuildArg roArg, DismissGuildRes roRes)
	{


	}

	public override bool IsCanCache()
	{

		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_DismissGuild";
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_DismissGuild();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as DismissGuildArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as DismissGuildArg, roRes as DismissGuildRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as DismissGuildArg, roRes as DismissGuildRes);
	}

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DismissGuildArg roArg, DismissGuildRes roRes)
	{
		// The as cast yields null unless the callback is a GameCore.CCore, and both the SetNoGuild
		// branch and the posting below depend on it.
		GameCore.CCore oCore = pNetworkCallBack as GameCore.CCore;

		// Only ECRC_SUCCESS calls SetNoGuild, which happens before the message is built; other
		// codes skip straight to posting the message.
		if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			oCore.GuildProcessor.SetNoGuild();
		}

		core.guild.CDismissGuildReturnMessage oMsg = new core.guild.CDismissGuildReturnMessage(roRes.m_eResult);
		oCore.MessageDispatcher.PostMessage(oMsg);

	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DismissGuildArg roArg)
	{
	}
}
