/*
 * Handles the reply to protocol 406. On success it appends the reply to the DianJin processor's
 * record list, trimming the oldest entries first. On every reply it posts a DianJInResultMessage
 * that wraps the reply. The CData overrides downcast to DianJinArg and DianJinRes and forward to
 * typed overloads.
 */
using System;

public class RpcC2GReq_DianJin : OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 406;
	public RpcC2GReq_DianJin()
		: base(PROTOCOL_TYPE, new DianJinArg(), new DianJinRes())
	{
	}

	public static UInt32 sm_dwTimeout = 10000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, DianJinArg roArg, DianJinRes roRes)
	{
	}

	public override string GetName()
	{
		return "RpcC2GReq_DianJin";
	}

	public override UInt32 GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override OBBENOR.CRpc Create()
	{
		return new RpcC2GReq_DianJin();
	}

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as DianJinArg);
	}

	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as DianJinArg, roRes as DianJinRes);
	}

	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as DianJinArg, roRes as DianJinRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, DianJinArg roArg, DianJinRes roRes)
	{
        // List<T> is a reference type, so edits made through this local change the processor's own
        // record list in place.
        System.Collections.Generic.List<DianJinRes> DianJinRecordList = ((GameCore.CCore)(pNetworkCallBack)).DianJinProcessor.DianJinrRecord;

		if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			// Drops the oldest entries from the front until there is room, keeping at most
			// m_dwDianJinMaxCount. For example, max 5 with 5 records removes one, then adds,
			// leaving 5. A max of 0 would remove from an empty list and throw; the processor keeps it
			// above 0.
			while (DianJinRecordList.Count >= ((GameCore.CCore)(pNetworkCallBack)).DianJinProcessor.m_dwDianJinMaxCount)
			{
				DianJinRecordList.RemoveAt(0);
			}
				// The reply object itself is stored, and the same object is then wrapped in the
				// result message below.
				DianJinRecordList.Add(roRes);
		}
        // This is posted on failure too, so listeners must read the result code from the reply
        // themselves.
        GameCore.DianJInResultMessage message = new GameCore.DianJInResultMessage(roRes);
        ((GameCore.CCore)(pNetworkCallBack)).MessageDispatcher.PostMessage(message);
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, DianJinArg roArg)
	{
	}

}
