/********************************************************************
生成日期:	2014-05-30
类    名: 	RpcC2GReq_RefreshShop
描    述:	刷新商店
*********************************************************************/
public class RpcC2GReq_RefreshShop : OBBENOR.CRpc
{

	//构造函数
	public RpcC2GReq_RefreshShop():
		base(PROTOCOL_TYPE, new RefreshShopReqArg(), new RefreshShopReqRes())
	{}


	/// <summary>
	/// Passed to the base constructor; 207 is distinct from the 205 and 206 of the other shop RPCs.
	/// </summary>
	public const uint PROTOCOL_TYPE = 207U;


	/// <summary>
	/// Static and writable; GetTimeOut reads it on each call, so a change affects every instance.
	/// </summary>
	public static uint sm_dwTimeout = 5000U;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RefreshShopReqArg roArg, RefreshShopReqRes roRes)
	{}

	//-------------------------------------------------------------------------
	#region 消息处理函数
	//-------------------------------------------------------------------------

	public override string GetName() {	return "RpcC2GReq_RefreshShop";	}
	public override uint GetTimeOut()	{	return sm_dwTimeout;			}

	public override OBBENOR.CRpc Create() { return new RpcC2GReq_RefreshShop(); }

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) {	OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as RefreshShopReqArg); 	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)   { 	OnCall(pNetworkCallBack, dwTcpLinkID, roArg as RefreshShopReqArg, roRes as RefreshShopReqRes); } 
	/// <summary>
	/// Narrows with "as"; a mismatched CData reaches the typed OnReply as null.
	/// </summary>
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)  {	OnReply(pNetworkCallBack, dwTcpLinkID, roArg as RefreshShopReqArg, roRes as RefreshShopReqRes);	} 


	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RefreshShopReqArg roArg, RefreshShopReqRes roRes)
	{
        // A direct cast, so a callback other than a CCore throws InvalidCastException before the
        // bag changes.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
        if (roRes.m_eErrCode == 0)
        {
            // Unlike OpenShop there is no zero-ID branch: the goods always go to UpdateShopBag
            // with the requested shop type ID.
            core.Account.ShopBag.UpdateShopBag(roArg.m_wShopTypeID, roRes.m_oGoodsToSell);
        }
        // Posted whatever the error code, so listeners learn of failures as well; unlike OpenShop,
        // no notices are refreshed here.
        GameCore.ShopGoodsRefreshMsg msg = new GameCore.ShopGoodsRefreshMsg(roArg.m_wShopTypeID, roRes.m_oGoodsToSell, roRes.m_eErrCode);
        core.MessageDispatcher.PostMessage(msg);
	}
	
	/// <summary>
	/// Empty, so a timeout leaves the bag as it was and posts nothing.
	/// </summary>
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RefreshShopReqArg roArg)
	{
	}
 
	//-------------------------------------------------------------------------
	#endregion
	//-------------------------------------------------------------------------
}
