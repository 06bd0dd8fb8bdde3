/*
 * Defines the request for protocol 694 on OBBENOR.CRpc, creating a new
 * GetDefendKaiFengFinalRewardArg and GetDefendKaiFengFinalRewardRes for each instance. Its CData
 * overrides downcast and forward to typed overloads. The typed reply and timeout bodies only cast
 * the callback to GameCore.CCore, so no client state changes here.
 */
using System;

public class RpcC2GReq_GetDefendKaiFengFinalReward : OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 694;
	public RpcC2GReq_GetDefendKaiFengFinalReward()
		: base(PROTOCOL_TYPE, new GetDefendKaiFengFinalRewardArg(), new GetDefendKaiFengFinalRewardRes())
	{
	}

	public static UInt32 sm_dwTimeout = 30000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetDefendKaiFengFinalRewardArg roArg, GetDefendKaiFengFinalRewardRes roRes)
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2GReq_GetDefendKaiFengFinalReward";
	}

	public override UInt32 GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override OBBENOR.CRpc Create()
	{
		// Each call builds a fresh instance, so each one carries its own new argument and result
		// objects from the constructor.
		return new RpcC2GReq_GetDefendKaiFengFinalReward();
	}

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengFinalRewardArg);
	}

	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		// The as casts give the arguments concrete static types, so overload resolution picks the
		// typed OnCall rather than this override. A mismatched object becomes null.
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengFinalRewardArg, roRes as GetDefendKaiFengFinalRewardRes);
	}

	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengFinalRewardArg, roRes as GetDefendKaiFengFinalRewardRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetDefendKaiFengFinalRewardArg roArg, GetDefendKaiFengFinalRewardRes roRes)
	{
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
		
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, GetDefendKaiFengFinalRewardArg roArg)
	{
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
	}

}
