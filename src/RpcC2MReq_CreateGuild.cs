/*
 * Binds protocol type 315 to a guild-creation request and its result. On reply, a success code
 * makes the guild processor call UpdateMyGuild. Then, for any code, a CCreateGuildReturnMessage
 * holding only the code is posted to the core's message dispatcher.
 */
using OBBENOR;

public class RpcC2MReq_CreateGuild : CRpc
{
    public const uint PROTOCOL_TYPE = 315;

	public RpcC2MReq_CreateGuild() :base(PROTOCOL_TYPE ,new CreateGuildArg() ,new CreateGuildRes())
	{	
	}

	public static uint sm_dwTimeout = 3600000;

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateGuildArg roArg, CreateGuildRes roRes)
	{


	}

	public override bool IsCanCache()
	{

		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_CreateGuild";
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_CreateGuild();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as CreateGuildArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as CreateGuildArg, roRes as CreateGuildRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as CreateGuildArg, roRes as CreateGuildRes);
	}

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateGuildArg roArg, CreateGuildRes roRes)
	{
		GameCore.CCore oCore = (GameCore.CCore)pNetworkCallBack;
		// Only ECRC_SUCCESS triggers UpdateMyGuild; failure codes skip it but still reach the
		// message below.
		if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			oCore.GuildProcessor.UpdateMyGuild();
		}

		// The message carries only the result code and none of the request fields, and it is
		// posted after any UpdateMyGuild call.
		core.guild.CCreateGuildReturnMessage oMsg = new core.guild.CCreateGuildReturnMessage(roRes.m_eResult);
		oCore.MessageDispatcher.PostMessage(oMsg);

	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateGuildArg roArg)
	{
	}
}
