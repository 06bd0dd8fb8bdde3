/********************************************************************
生成日期:	2014-05-30
类    名: 	RpcC2GReq_SaoDang
描    述:	扫荡关卡
*********************************************************************/
public class RpcC2GReq_SaoDang : OBBENOR.CRpc
{

	//构造函数
	public RpcC2GReq_SaoDang():
		base(PROTOCOL_TYPE, new SaoDangArg(), new SaoDangRes())
	{}


	/// <summary>
	/// Given to the base constructor; 405 is distinct from the other codes shown.
	/// </summary>
	public const uint PROTOCOL_TYPE = 405U;


	/// <summary>
	/// Static, so one assignment changes what GetTimeOut returns for every instance; 10000 is
	/// double the shop requests' 5000.
	/// </summary>
	public static uint sm_dwTimeout = 10000U;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SaoDangArg roArg, SaoDangRes roRes)
	{}

	//-------------------------------------------------------------------------
	#region 消息处理函数
	//-------------------------------------------------------------------------

	public override string GetName() {	return "RpcC2GReq_SaoDang";	}
	public override uint GetTimeOut()	{	return sm_dwTimeout;			}

	/// <summary>
	/// Returns a new instance from the parameterless constructor, with its own SaoDangArg and
	/// SaoDangRes.
	/// </summary>
	public override OBBENOR.CRpc Create() { return new RpcC2GReq_SaoDang(); }

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) {	OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as SaoDangArg); 	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)   { 	OnCall(pNetworkCallBack, dwTcpLinkID, roArg as SaoDangArg, roRes as SaoDangRes); } 
	/// <summary>
	/// Narrows both values with "as" so the typed overload is chosen; a mismatched type arrives as
	/// null.
	/// </summary>
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)  {	OnReply(pNetworkCallBack, dwTcpLinkID, roArg as SaoDangArg, roRes as SaoDangRes);	} 


	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SaoDangArg roArg, SaoDangRes roRes)
	{
        // A direct cast, so a callback that is not a CCore throws InvalidCastException.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
        // Only the result goes to the campaign; the request argument is not passed on and no error
        // code is checked here.
        core.GetCampaign().OnSaoDangResult(roRes);
	}
	
	/// <summary>
	/// Empty: the campaign hears nothing if no reply arrives.
	/// </summary>
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SaoDangArg roArg)
	{
	}
 
	//-------------------------------------------------------------------------
	#endregion
	//-------------------------------------------------------------------------
}
