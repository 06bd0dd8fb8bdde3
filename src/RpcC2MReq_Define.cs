/*
 * Binds protocol type 725 to a DefineArg request and a DefineRes result, with a timeout value of
 * 10000. The base-typed overrides cast CData with as and forward it to typed overloads. The typed
 * OnCall, OnReply and OnTimeOut bodies are empty, and none of them uses the callback.
 */
using OBBENOR;

public class RpcC2MReq_Define : CRpc
{
    public const uint PROTOCOL_TYPE = 725;

	public RpcC2MReq_Define() :base(PROTOCOL_TYPE ,new DefineArg() ,new DefineRes())
	{	
	}

	public static uint sm_dwTimeout = 10000;

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DefineArg roArg, DefineRes roRes)
	{


	}

	public override bool IsCanCache()
	{

		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_Define";
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_Define();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as DefineArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as DefineArg, roRes as DefineRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		// The typed OnReply reads neither argument, so a failed as cast here has no effect.
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as DefineArg, roRes as DefineRes);
	}

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DefineArg roArg, DefineRes roRes)
	{
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DefineArg roArg)
	{
	}
}
