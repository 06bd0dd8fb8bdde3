/*
 * Binds protocol type 699 to a ForbidTalkArg request and a ForbidTalkRes result, with a timeout
 * value of 30000. The CData overrides narrow their arguments with as casts and forward them to
 * typed overloads, whose OnReply and OnTimeOut bodies only cast the callback to GameCore.CCore.
 */
using OBBENOR;

public class RpcC2MReq_ForbidTalk : CRpc
{
    public const uint PROTOCOL_TYPE = 699;

	public RpcC2MReq_ForbidTalk() :base(PROTOCOL_TYPE ,new ForbidTalkArg() ,new ForbidTalkRes())
	{	
	}

	public static uint sm_dwTimeout = 30000;

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ForbidTalkArg roArg, ForbidTalkRes roRes)
	{


	}

	/// <summary>
	/// This returns true unconditionally, the same answer every RPC in this set gives except the
	/// GM-info one, which leaves the base behaviour.
	/// </summary>
	public override bool IsCanCache()
	{

		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_ForbidTalk";
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_ForbidTalk();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ForbidTalkArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ForbidTalkArg, roRes as ForbidTalkRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ForbidTalkArg, roRes as ForbidTalkRes);
	}

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ForbidTalkArg roArg, ForbidTalkRes roRes)
	{
		// Throws InvalidCastException for a callback that is not a GameCore.CCore, unlike the as
		// casts, which give null.
		GameCore.CCore oCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ForbidTalkArg roArg)
	{
		GameCore.CCore oCore = (GameCore.CCore)pNetworkCallBack;
	}
}
