/********************************************************************
生成日期:	2014-08-13
类    名: 	RpcC2MReq_ApplyForGuild
描    述:	玩家申请加入公会
*********************************************************************/
public class RpcC2MReq_ApplyForGuild : OBBENOR.CRpc
{

	//构造函数
	public RpcC2MReq_ApplyForGuild():
		base(PROTOCOL_TYPE, new ApplyForGuildArg(), new ApplyForGuildRes())
	{}


	/// <summary>
	/// Passed to the base constructor; 379 is distinct from the 380 of the acknowledgement RPC.
	/// </summary>
	public const uint PROTOCOL_TYPE = 379U;


    //是否可以缓存
    public override bool IsCanCache(){ return true;}

	/// <summary>
	/// Static; 3600000 matches the acknowledgement RPC and is 720 times the shop requests' 5000,
	/// and GetTimeOut reads it on each call.
	/// </summary>
	public static uint sm_dwTimeout = 3600000U;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ApplyForGuildArg roArg, ApplyForGuildRes roRes)
	{}

	//-------------------------------------------------------------------------
	#region 消息处理函数
	//-------------------------------------------------------------------------

	public override string GetName() {	return "RpcC2MReq_ApplyForGuild";	}
	public override uint GetTimeOut()	{	return sm_dwTimeout;			}

	/// <summary>
	/// Returns a new instance with its own ApplyForGuildArg and ApplyForGuildRes.
	/// </summary>
	public override OBBENOR.CRpc Create() { return new RpcC2MReq_ApplyForGuild(); }

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) {	OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ApplyForGuildArg); 	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)   { 	OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ApplyForGuildArg, roRes as ApplyForGuildRes); } 
	/// <summary>
	/// Narrows with "as"; a mismatched CData reaches the typed OnReply as null.
	/// </summary>
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)  {	OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ApplyForGuildArg, roRes as ApplyForGuildRes);	} 


	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ApplyForGuildArg roArg, ApplyForGuildRes roRes)
	{
		// With "as", a callback that is not a CCore becomes null, and the PostMessage call below
		// throws NullReferenceException.
		GameCore.CCore gameCore = pNetworkCallBack as GameCore.CCore;
		// "core.guild" is a namespace qualifier; only m_eResult is forwarded, and the request
		// argument is not read.
		core.guild.CApplyForGuildReturnMessage msg =
			new core.guild.CApplyForGuildReturnMessage(roRes.m_eResult);
		// Posted whatever the result value is, leaving its meaning to the receivers.
		gameCore.MessageDispatcher.PostMessage(msg);
	}
	
	/// <summary>
	/// Empty, so a timeout posts nothing.
	/// </summary>
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ApplyForGuildArg roArg)
	{
	}
 
	//-------------------------------------------------------------------------
	#endregion
	//-------------------------------------------------------------------------
}
