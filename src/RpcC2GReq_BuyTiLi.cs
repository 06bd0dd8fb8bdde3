/*
 * Handles the reply to protocol 216. It writes the server's current buy count into the account
 * through OnAccountValuesChange, then posts a BuyTiLiResultMessage that carries the error code.
 * The success and failure branches differ only in the last argument, 1 or 0. The CData overrides
 * downcast and forward to typed overloads.
 */
using System;

public class RpcC2GReq_BuyTiLi : OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 216;
	public RpcC2GReq_BuyTiLi()
		: base(PROTOCOL_TYPE, new BuyTiLiReqArg(), new BuyTiLiReqRes())
	{
	}

	public static UInt32 sm_dwTimeout = 5000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, BuyTiLiReqArg roArg, BuyTiLiReqRes roRes)
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2GReq_BuyTiLi";
	}

	public override UInt32 GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override OBBENOR.CRpc Create()
	{
		return new RpcC2GReq_BuyTiLi();
	}

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as BuyTiLiReqArg);
	}

	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as BuyTiLiReqArg, roRes as BuyTiLiReqRes);
	}

	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as BuyTiLiReqArg, roRes as BuyTiLiReqRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, BuyTiLiReqArg roArg, BuyTiLiReqRes roRes)
	{
		GameCore.CAccount account = ((GameCore.CCore)(pNetworkCallBack)).GetAccount();

		// When there is no account, the reply is dropped entirely, including the result message,
		// so listeners hear nothing about it.
		if (account == null)
		{
			return;
		}

		if (roRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
		{
            // The count comes from the reply on both branches, so a failed reply still overwrites
            // the local value with whatever m_wCurBuyCount holds.
            account.OnAccountValuesChange(EAccountValuesType.VALUESTYPE_BUYTILICOUNT, (UInt64)roRes.m_wCurBuyCount, 1);
		}
		else
		{
            account.OnAccountValuesChange(EAccountValuesType.VALUESTYPE_BUYTILICOUNT, (UInt64)roRes.m_wCurBuyCount, 0);
		}

        GameCore.BuyTiLiResultMessage message = new GameCore.BuyTiLiResultMessage(roRes.m_eErrCode);
        // The message is posted through the singleton core, not through pNetworkCallBack, which
        // the account lookup used.
        GameCore.CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(message);

	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, BuyTiLiReqArg roArg)
	{
	}

}
