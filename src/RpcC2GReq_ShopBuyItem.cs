/********************************************************************
生成日期:	2014-05-31
类    名: 	RpcC2GReq_ShopBuyItem
描    述:	购买商店物品
*********************************************************************/
public class RpcC2GReq_ShopBuyItem : OBBENOR.CRpc
{

	//构造函数
	public RpcC2GReq_ShopBuyItem():
		base(PROTOCOL_TYPE, new ShopBuyItemReqArg(), new ShopBuyItemReqRes())
	{}


	/// <summary>
	/// Passed to the base constructor; 206 is distinct from the 205 and 207 of the other shop RPCs.
	/// </summary>
	public const uint PROTOCOL_TYPE = 206U;


    //是否可以缓存
    public override bool IsCanCache(){ return true;}

	/// <summary>
	/// Static and writable; GetTimeOut reads it on each call, so changing it affects every
	/// instance.
	/// </summary>
	public static uint sm_dwTimeout = 5000U;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ShopBuyItemReqArg roArg, ShopBuyItemReqRes roRes)
	{}

	//-------------------------------------------------------------------------
	#region 消息处理函数
	//-------------------------------------------------------------------------

	public override string GetName() {	return "RpcC2GReq_ShopBuyItem";	}
	public override uint GetTimeOut()	{	return sm_dwTimeout;			}

	public override OBBENOR.CRpc Create() { return new RpcC2GReq_ShopBuyItem(); }

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) {	OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ShopBuyItemReqArg); 	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)   { 	OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ShopBuyItemReqArg, roRes as ShopBuyItemReqRes); } 
	/// <summary>
	/// Narrows with "as"; a mismatched CData reaches the typed OnReply as null.
	/// </summary>
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)  {	OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ShopBuyItemReqArg, roRes as ShopBuyItemReqRes);	} 


	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ShopBuyItemReqArg roArg, ShopBuyItemReqRes roRes)
	{
        // The callback is cast to CCore only inside this branch, so on a nonzero error code its
        // type is never checked. On success, only the request's shop type ID and position go to
        // the bag, e.g. shop 3, position 2.
        if (roRes.m_eErrCode == 0)
        {
            ((GameCore.CCore)pNetworkCallBack).Account.ShopBag.UpdateShopBagItem(roArg.m_wShopTypeID, roArg.m_btPosition);
        }
        // Built from the request's shop, goods ID and position plus the error code, and posted on
        // success and failure alike.
        GameCore.ShopBuyItemMsg msg = new GameCore.ShopBuyItemMsg(roArg.m_wShopTypeID, roArg.m_wGoodsID, roArg.m_btPosition, roRes.m_eErrCode);
        // Reaches the dispatcher through the CSingletonCore instance rather than through
        // pNetworkCallBack, unlike the other handlers.
        GameCore.CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msg);
	}
	
	/// <summary>
	/// Empty, so a timed-out purchase leaves the bag unchanged and posts no message.
	/// </summary>
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ShopBuyItemReqArg roArg)
	{
	}
 
	//-------------------------------------------------------------------------
	#endregion
	//-------------------------------------------------------------------------
}
