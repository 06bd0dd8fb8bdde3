/*
 * Sends protocol 134 and forwards every reply, whatever it contains, to the message dispatcher as
 * a FinishSceneMessage holding both the argument and the result. This class applies no state
 * itself, and timeouts are ignored. The CData overrides downcast and forward to typed overloads.
 */
using System;

public class RpcC2GReq_FinishScene : OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 134;
	public RpcC2GReq_FinishScene()
		: base(PROTOCOL_TYPE, new FinishSceneArg(), new FinishSceneRes())
	{
	}

	/// <summary>
	/// This is static, so assigning it changes what GetTimeOut returns for all instances of this
	/// class.
	/// </summary>
	public static UInt32 sm_dwTimeout = 5000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, FinishSceneArg roArg, FinishSceneRes roRes)
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2GReq_FinishScene";
	}

	public override UInt32 GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override OBBENOR.CRpc Create()
	{
		return new RpcC2GReq_FinishScene();
	}

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as FinishSceneArg);
	}

	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as FinishSceneArg, roRes as FinishSceneRes);
	}

	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as FinishSceneArg, roRes as FinishSceneRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, FinishSceneArg roArg, FinishSceneRes roRes)
	{
        // Receivers get the request argument alongside the reply, so they can match a result to
        // the request that produced it.
        FinishSceneMessage message = new FinishSceneMessage(roArg, roRes);
        ((GameCore.CCore)pNetworkCallBack).MessageDispatcher.PostMessage(message);
    }

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, FinishSceneArg roArg)
	{
	}

}
