/*
 * Binds protocol type 688 to a CreateCollectionArg request and a CreateCollectionRes result, with
 * a timeout value of 30000 that GetTimeOut returns. The CData overrides narrow their arguments
 * with as casts and forward them to typed overloads. The typed OnReply and OnTimeOut only cast the
 * callback to GameCore.CCore and take no further action.
 */
using OBBENOR;

public class RpcC2MReq_CreateCollection : CRpc
{
    public const uint PROTOCOL_TYPE = 688;

	public RpcC2MReq_CreateCollection() :base(PROTOCOL_TYPE ,new CreateCollectionArg() ,new CreateCollectionRes())
	{	
	}

	public static uint sm_dwTimeout = 30000;

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateCollectionArg roArg, CreateCollectionRes roRes)
	{


	}

	public override bool IsCanCache()
	{

		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_CreateCollection";
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_CreateCollection();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as CreateCollectionArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as CreateCollectionArg, roRes as CreateCollectionRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as CreateCollectionArg, roRes as CreateCollectionRes);
	}

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateCollectionArg roArg, CreateCollectionRes roRes)
	{
		// This explicit cast throws InvalidCastException if the callback is not a GameCore.CCore,
		// rather than yielding null as an as cast would.
		GameCore.CCore oCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateCollectionArg roArg)
	{
		GameCore.CCore oCore = (GameCore.CCore)pNetworkCallBack;
	}
}
