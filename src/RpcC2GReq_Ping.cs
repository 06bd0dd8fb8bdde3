/********************************************************************
生成日期:	2014-08-12
类    名: 	RpcC2GReq_Ping
描    述:	ping
*********************************************************************/
public class RpcC2GReq_Ping : OBBENOR.CRpc
{

	//构造函数
	public RpcC2GReq_Ping():
		base(PROTOCOL_TYPE, new PingArg(), new PingRes())
	{}


	/// <summary>
	/// Handed to the base constructor; 645 is not shared with any other RPC shown.
	/// </summary>
	public const uint PROTOCOL_TYPE = 645U;


    //是否可以缓存
    public override bool IsCanCache(){ return true;}

	/// <summary>
	/// Static, so setting it changes the value GetTimeOut returns for every Ping instance.
	/// </summary>
	public static uint sm_dwTimeout = 5000U;

    /// <summary>
    /// Empty, so a call with this RPC changes nothing.
    /// </summary>
    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PingArg roArg, PingRes roRes)
	{}

	//-------------------------------------------------------------------------
	#region 消息处理函数
	//-------------------------------------------------------------------------

	public override string GetName() {	return "RpcC2GReq_Ping";	}
	public override uint GetTimeOut()	{	return sm_dwTimeout;			}

	/// <summary>
	/// Returns a fresh Ping with new PingArg and PingRes objects.
	/// </summary>
	public override OBBENOR.CRpc Create() { return new RpcC2GReq_Ping(); }

	/// <summary>
	/// Narrows the argument with "as"; any other CData type reaches the typed OnTimeOut as null.
	/// </summary>
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) {	OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as PingArg); 	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)   { 	OnCall(pNetworkCallBack, dwTcpLinkID, roArg as PingArg, roRes as PingRes); } 
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)  {	OnReply(pNetworkCallBack, dwTcpLinkID, roArg as PingArg, roRes as PingRes);	} 


	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PingArg roArg, PingRes roRes)
	{
        // A direct cast, so a callback that is not a CCore throws InvalidCastException, which is
        // the only effect this method can have.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
	}
	
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PingArg roArg)
	{
        // Same cast as in OnReply; a timeout produces no further action.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
	}
 
	//-------------------------------------------------------------------------
	#endregion
	//-------------------------------------------------------------------------
}
