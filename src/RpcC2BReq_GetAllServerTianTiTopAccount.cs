/*
 * Defines the client request for protocol 629 on OBBENOR.CRpc, giving each instance a new
 * TianTiTopAccountArg and TianTiTopAccountRes. The overrides that take CData downcast to these two
 * types and forward to typed overloads. The typed reply and timeout handlers only cast the
 * callback to GameCore.CCore, so no client state changes here.
 */
using System;

public class RpcC2BReq_GetAllServerTianTiTopAccount : OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 629;
	public RpcC2BReq_GetAllServerTianTiTopAccount()
		: base(PROTOCOL_TYPE, new TianTiTopAccountArg(), new TianTiTopAccountRes())
	{
	}

	/// <summary>
	/// This is static, so assigning it changes what GetTimeOut returns for every instance of this
	/// class.
	/// </summary>
	public static UInt32 sm_dwTimeout = 10000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, TianTiTopAccountArg roArg, TianTiTopAccountRes roRes)
	{
	}

	public override string GetName()
	{
		return "RpcC2BReq_GetAllServerTianTiTopAccount";
	}

	public override UInt32 GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override OBBENOR.CRpc Create()
	{
		return new RpcC2BReq_GetAllServerTianTiTopAccount();
	}

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg)
	{
		// The as cast gives the argument its concrete static type, so this call binds to the typed
		// overload below rather than to this override again. An object of another type arrives
		// there as null.
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as TianTiTopAccountArg);
	}

	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as TianTiTopAccountArg, roRes as TianTiTopAccountRes);
	}

	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as TianTiTopAccountArg, roRes as TianTiTopAccountRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, TianTiTopAccountArg roArg, TianTiTopAccountRes roRes)
	{
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
		
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, TianTiTopAccountArg roArg)
	{
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
	}

}
