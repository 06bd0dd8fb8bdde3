/********************************************************************
生成日期:	2014-05-29
类    名: 	RpcC2GReq_OpenShop
描    述:	打开商店
*********************************************************************/
public class RpcC2GReq_OpenShop : OBBENOR.CRpc
{

	//构造函数
	public RpcC2GReq_OpenShop():
		base(PROTOCOL_TYPE, new ShopOpenReqArg(), new ShopOpenReqRes())
	{}


	/// <summary>
	/// Passed to the base CRpc constructor with fresh argument and result objects; 205 differs from
	/// every other RPC here.
	/// </summary>
	public const uint PROTOCOL_TYPE = 205U;


	/// <summary>
	/// Static and writable; GetTimeOut reads it on each call, so a change reaches every instance.
	/// </summary>
	public static uint sm_dwTimeout = 5000U;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ShopOpenReqArg roArg, ShopOpenReqRes roRes)
	{}

	//-------------------------------------------------------------------------
	#region 消息处理函数
	//-------------------------------------------------------------------------

	public override string GetName() {	return "RpcC2GReq_OpenShop";	}
	public override uint GetTimeOut()	{	return sm_dwTimeout;			}

	public override OBBENOR.CRpc Create() { return new RpcC2GReq_OpenShop(); }

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) {	OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ShopOpenReqArg); 	}
	/// <summary>
	/// Narrows CData with "as" and forwards it. The narrower static types select the typed overload
	/// rather than recursing here, and a CData of another type arrives as null.
	/// </summary>
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)   { 	OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ShopOpenReqArg, roRes as ShopOpenReqRes); } 
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)  {	OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ShopOpenReqArg, roRes as ShopOpenReqRes);	} 


	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ShopOpenReqArg roArg, ShopOpenReqRes roRes)
	{
        // A direct cast, so a callback that is not a CCore throws InvalidCastException before any
        // state changes.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;

        if (roRes.m_eErrCode == 0)
        {
            // A shop type ID above zero names one shop, e.g. 3 gives UpdateShopBag(3, goods); zero
            // fills the theme shop goods instead.
            if (roArg.m_wShopTypeID > 0)
            {
                core.Account.ShopBag.UpdateShopBag(roArg.m_wShopTypeID, roRes.m_oGoodsToSell);
            }
            else
            {
                core.Account.ShopBag.UpdateThemeShopGoods(roRes.m_oGoodsToSell);
            }
        }
        // Both notices refresh even when the error code is nonzero.
        core.NoticeProcessor.UpdateThemeShopNotice();
        core.NoticeProcessor.UpdateBlackMarketNotice();
        // Posted on success and failure alike, carrying the error code.
        GameCore.ShopOpenResultMsg msg = new GameCore.ShopOpenResultMsg(roArg.m_wShopTypeID, roRes.m_oGoodsToSell, roRes.m_eErrCode);
        core.MessageDispatcher.PostMessage(msg);
	}
	
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ShopOpenReqArg roArg)
	{
	}
 
	//-------------------------------------------------------------------------
	#endregion
	//-------------------------------------------------------------------------
}
