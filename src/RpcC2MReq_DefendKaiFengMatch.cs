/*
 * Binds protocol type 682 to a DefendKaiFengMatchArg request and a DefendKaiFengMatchRes result,
 * returning 30000 from GetTimeOut and true from IsCanCache. The base-typed overrides narrow CData
 * with as casts and forward it to typed overloads, whose reply and timeout bodies only cast the
 * callback to GameCore.CCore.
 */
using OBBENOR;

public class RpcC2MReq_DefendKaiFengMatch : CRpc
{
    public const uint PROTOCOL_TYPE = 682;

	public RpcC2MReq_DefendKaiFengMatch() :base(PROTOCOL_TYPE ,new DefendKaiFengMatchArg() ,new DefendKaiFengMatchRes())
	{	
	}

	/// <summary>
	/// This is public, static and writable, so assigning it changes what GetTimeOut returns for
	/// every instance from then on.
	/// </summary>
	public static uint sm_dwTimeout = 30000;

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DefendKaiFengMatchArg roArg, DefendKaiFengMatchRes roRes)
	{


	}

	public override bool IsCanCache()
	{

		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_DefendKaiFengMatch";
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		return new RpcC2MReq_DefendKaiFengMatch();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as DefendKaiFengMatchArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		// If roArg or roRes is of another CData type, the as casts pass null to the typed OnCall
		// instead of throwing.
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as DefendKaiFengMatchArg, roRes as DefendKaiFengMatchRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as DefendKaiFengMatchArg, roRes as DefendKaiFengMatchRes);
	}

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DefendKaiFengMatchArg roArg, DefendKaiFengMatchRes roRes)
	{
		GameCore.CCore oCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, DefendKaiFengMatchArg roArg)
	{
		GameCore.CCore oCore = (GameCore.CCore)pNetworkCallBack;
	}
}
