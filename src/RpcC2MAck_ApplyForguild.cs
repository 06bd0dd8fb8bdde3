/********************************************************************
生成日期:	2014-08-14
类    名: 	RpcC2MAck_ApplyForguild
描    述:	处理公会申请
*********************************************************************/
public class RpcC2MAck_ApplyForguild : OBBENOR.CRpc
{

	//构造函数
	public RpcC2MAck_ApplyForguild():
		base(PROTOCOL_TYPE, new AckApplyForGuildArg(), new AckApplyForGuildRes())
	{}


	/// <summary>
	/// Passed to the base constructor; 380 is distinct from the 379 of the apply request.
	/// </summary>
	public const uint PROTOCOL_TYPE = 380U;


    //是否可以缓存
    public override bool IsCanCache(){ return true;}

	/// <summary>
	/// Static; 3600000 is 720 times the 5000 used by the shop requests, and GetTimeOut reads it on
	/// each call.
	/// </summary>
	public static uint sm_dwTimeout = 3600000U;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AckApplyForGuildArg roArg, AckApplyForGuildRes roRes)
	{}

	//-------------------------------------------------------------------------
	#region 消息处理函数
	//-------------------------------------------------------------------------

	public override string GetName() {	return "RpcC2MAck_ApplyForguild";	}
	public override uint GetTimeOut()	{	return sm_dwTimeout;			}

	public override OBBENOR.CRpc Create() { return new RpcC2MAck_ApplyForguild(); }

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) {	OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as AckApplyForGuildArg); 	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)   { 	OnCall(pNetworkCallBack, dwTcpLinkID, roArg as AckApplyForGuildArg, roRes as AckApplyForGuildRes); } 
	/// <summary>
	/// Narrows with "as"; a mismatched CData reaches the typed OnReply as null.
	/// </summary>
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)  {	OnReply(pNetworkCallBack, dwTcpLinkID, roArg as AckApplyForGuildArg, roRes as AckApplyForGuildRes);	} 


	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AckApplyForGuildArg roArg, AckApplyForGuildRes roRes)
	{
		// Uses "as", so a callback that is not a CCore yields null here and the PostMessage call
		// below throws NullReferenceException rather than InvalidCastException.
		GameCore.CCore gameCore = pNetworkCallBack as GameCore.CCore;
		// Here "core.guild" is a namespace qualifier; the message carries only m_eResult, and
		// nothing from roArg is read.
		core.guild.CProcessApplicationForGuildReturnMessage msg =
			  new core.guild.CProcessApplicationForGuildReturnMessage(roRes.m_eResult);
		// Posted regardless of the result value, leaving its meaning to the message's receivers.
		gameCore.MessageDispatcher.PostMessage(msg);
	}
	
	/// <summary>
	/// Empty, so a timeout produces no message.
	/// </summary>
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AckApplyForGuildArg roArg)
	{
	}
 
	//-------------------------------------------------------------------------
	#endregion
	//-------------------------------------------------------------------------
}
