/*
 * Binds protocol type 313 to a BlockChannelArg request and a ChannelBlockInfo result, and on reply
 * passes that result to the chat processor's UpdateChannelBlockInfo. The CData overrides narrow
 * their arguments with as casts and forward them to the typed overloads, so a payload of another
 * type reaches those overloads as null.
 */
using OBBENOR;

public class RpcC2MReq_BlockChannel : CRpc
{
    public const uint PROTOCOL_TYPE = 313;

	public RpcC2MReq_BlockChannel() :base(PROTOCOL_TYPE ,new BlockChannelArg() ,new ChannelBlockInfo())
	{	
	}

	/// <summary>
	/// GetTimeOut reads this on every call, and because it is static and writable, one assignment
	/// changes the timeout for every instance of this RPC.
	/// </summary>
	public static uint sm_dwTimeout = 5000;

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BlockChannelArg roArg, ChannelBlockInfo roRes)
	{


	}

	public override bool IsCanCache()
	{

		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_BlockChannel";
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_BlockChannel();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as BlockChannelArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as BlockChannelArg, roRes as ChannelBlockInfo);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as BlockChannelArg, roRes as ChannelBlockInfo);
	}

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BlockChannelArg roArg, ChannelBlockInfo roRes)
	{
		// Requires the callback to be a GameCore.CCore, because the as cast gives null for any
		// other type and oCore is dereferenced on the next line.
		GameCore.CCore oCore = pNetworkCallBack as GameCore.CCore;
		oCore.ChatProcessor.UpdateChannelBlockInfo(roRes);
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BlockChannelArg roArg)
	{
	}
}
