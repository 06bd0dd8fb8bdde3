/*
 * Binds protocol type 314 to a BlockVoiceArg request and a ChannelBlockInfo result, the same
 * result type the channel-block RPC uses, and on reply feeds that result into the chat processor's
 * UpdateChannelBlockInfo. The CData overrides cast with as and forward to the typed overloads.
 */
using OBBENOR;

public class RpcC2MReq_BlockVoice : CRpc
{
    public const uint PROTOCOL_TYPE = 314;

	public RpcC2MReq_BlockVoice() :base(PROTOCOL_TYPE ,new BlockVoiceArg() ,new ChannelBlockInfo())
	{	
	}

	public static uint sm_dwTimeout = 5000;

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BlockVoiceArg roArg, ChannelBlockInfo roRes)
	{


	}

	public override bool IsCanCache()
	{

		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_BlockVoice";
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	/// <summary>
	/// Returns a fresh instance whose constructor builds new argument and result objects, so
	/// instances made here share no payload.
	/// </summary>
	public override CRpc Create()
	{
		return new RpcC2MReq_BlockVoice();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as BlockVoiceArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as BlockVoiceArg, roRes as ChannelBlockInfo);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as BlockVoiceArg, roRes as ChannelBlockInfo);
	}

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BlockVoiceArg roArg, ChannelBlockInfo roRes)
	{
		// As in the channel-block RPC, the callback must be a GameCore.CCore for oCore to be
		// non-null.
		GameCore.CCore oCore = pNetworkCallBack as GameCore.CCore;
		oCore.ChatProcessor.UpdateChannelBlockInfo(roRes);
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BlockVoiceArg roArg)
	{
	}
}
