/*
 * Requests the contents of one item bag type. On a successful reply it passes the requested item
 * type and the whole result to CCore.UpdateItemBag. Failed replies and timeouts change nothing and
 * post no message.
 */
using System;
using OBBENOR;
using GameCore;


public class RpcC2GReq_ItemBag : CRpc
{
    public const UInt32 PROTOCOL_TYPE = 204;

    public RpcC2GReq_ItemBag() : base(RpcC2GReq_ItemBag.PROTOCOL_TYPE, new ItemReqArg(), new ItemReqRes()) { }

    static public UInt32 sm_dwTimeout = 5000;

    public void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, ItemReqArg roArg, ItemReqRes roRes) { }

    public override string GetName()
    {
        return "RpcC2GReq_ItemBag";
    }

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
    {
        return new RpcC2GReq_ItemBag();
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ItemReqArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ItemReqArg, roRes as ItemReqRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ItemReqArg, roRes as ItemReqRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, ItemReqArg roArg, ItemReqRes roRes)
    {
        // Only ECRC_SUCCESS proceeds, and the cast to CCore happens inside this branch, so a
        // failed reply never touches the callback.
        if (roRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            CCore core = (CCore)pNetworkCallBack;
            // The item type comes from the request argument, so the result is stored under the
            // type that was asked for.
            core.UpdateItemBag(roArg.m_eItemType, roRes);
        }
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, ItemReqArg roArg) { }
}
