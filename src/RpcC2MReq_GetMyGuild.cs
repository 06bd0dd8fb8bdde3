/*
 * Loads the player's own guild. The constructor gives the base class protocol 383 and new argument
 * and result objects. The untyped overrides cast these down with as and pass them to the typed
 * overloads. On success the guild data goes to the guild processor. On any other result code a
 * guild-updated message carrying null is posted to the dispatcher.
 */
using GameCore;

public class RpcC2MReq_GetMyGuild : OBBENOR.CRpc
{
	//内容
	//主动加载本人公会信息
	public const uint PROTOCOL_TYPE = 383u;
	public RpcC2MReq_GetMyGuild()
		: base(383u, new GetMyGuildArg(), new GetMyGuildRes()) { }
	/// <summary>
	/// Static and shared by every instance; 60 * 60 * 1000 is 3,600,000.
	/// </summary>
	public static uint sm_dwTimeout = 60 * 60 * 1000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetMyGuildArg roArg, GetMyGuildRes roRes) { }
	public override string GetName() { return "RpcC2MReq_GetMyGuild"; }
	public override uint GetTimeOut() { return sm_dwTimeout; }
	public override OBBENOR.CRpc Create() { return new RpcC2MReq_GetMyGuild(); }
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetMyGuildArg);
	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetMyGuildArg, roRes as GetMyGuildRes);
	}
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetMyGuildArg, roRes as GetMyGuildRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetMyGuildArg roArg, GetMyGuildRes roRes)
    {
		// Both branches notify the client: success by loading the data, anything else by posting a
		// null update.
		if(roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			CCore core = pNetworkCallBack as CCore;
			core.GuildProcessor.LoadMyGuild(roRes.m_oData);
		}
        else
        {
            CCore core = pNetworkCallBack as CCore;

            // The null payload is how listeners are told that the reply had no guild data.
            core.MessageDispatcher.PostMessage(new core.guild.CMyGuildUpdatedMessage(null));
        }
	}
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetMyGuildArg roArg)	{		}

}
