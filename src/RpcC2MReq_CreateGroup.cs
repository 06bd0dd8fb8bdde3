/*
 * Binds protocol type 575 to a CreateGroupArg request and a CreateGroupRes result. The base-typed
 * overrides narrow incoming CData with as casts and forward it to typed overloads, where reply and
 * timeout handling consist only of casting the callback to GameCore.CCore.
 */
using OBBENOR;

public class RpcC2MReq_CreateGroup : CRpc
{
    public const uint PROTOCOL_TYPE = 575;

	public RpcC2MReq_CreateGroup() :base(PROTOCOL_TYPE ,new CreateGroupArg() ,new CreateGroupRes())
	{	
	}

	public static uint sm_dwTimeout = 30000;

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateGroupArg roArg, CreateGroupRes roRes)
	{


	}

	public override bool IsCanCache()
	{

		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_CreateGroup";
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	/// <summary>
	/// Returns a fresh instance whose constructor allocates its own CreateGroupArg and
	/// CreateGroupRes.
	/// </summary>
	public override CRpc Create()
	{
		return new RpcC2MReq_CreateGroup();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as CreateGroupArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as CreateGroupArg, roRes as CreateGroupRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as CreateGroupArg, roRes as CreateGroupRes);
	}

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateGroupArg roArg, CreateGroupRes roRes)
	{
		GameCore.CCore oCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateGroupArg roArg)
	{
		// The explicit cast throws InvalidCastException when the callback is some other
		// INetworkCallBack, so a timeout delivered with a non-core callback fails at this line.
		GameCore.CCore oCore = (GameCore.CCore)pNetworkCallBack;
	}
}
