/********************************************************************
生成日期:	2014-7-21
类    名: 	RpcC2GReq_QueueApply
描    述:	排队申请
*********************************************************************/
public class RpcC2GReq_QueueApply : OBBENOR.CRpc
{

	//构造函数
	public RpcC2GReq_QueueApply():
		base(PROTOCOL_TYPE, new QueueApplyArg(), new QueueApplyRes())
	{}


	/// <summary>
	/// Handed to the base constructor; 290 is distinct from the other codes shown.
	/// </summary>
	public const uint PROTOCOL_TYPE = 290U;


    //是否可以缓存
    public override bool IsCanCache(){ return true;}

	/// <summary>
	/// Double the 5000 used by Ping; static, so one assignment changes GetTimeOut for all
	/// instances.
	/// </summary>
	public static uint sm_dwTimeout = 10000U;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueueApplyArg roArg, QueueApplyRes roRes)
	{}

	//-------------------------------------------------------------------------
	#region 消息处理函数
	//-------------------------------------------------------------------------

	public override string GetName() {	return "RpcC2GReq_QueueApply";	}
	public override uint GetTimeOut()	{	return sm_dwTimeout;			}

	/// <summary>
	/// Builds a fresh instance through the parameterless constructor, giving it new QueueApplyArg
	/// and QueueApplyRes objects.
	/// </summary>
	public override OBBENOR.CRpc Create() { return new RpcC2GReq_QueueApply(); }

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) {	OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as QueueApplyArg); 	}
	/// <summary>
	/// Narrows both CData values with "as" and forwards them to the empty typed OnCall; a
	/// mismatched type would arrive as null but is never read.
	/// </summary>
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)   { 	OnCall(pNetworkCallBack, dwTcpLinkID, roArg as QueueApplyArg, roRes as QueueApplyRes); } 
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)  {	OnReply(pNetworkCallBack, dwTcpLinkID, roArg as QueueApplyArg, roRes as QueueApplyRes);	} 


	/// <summary>
	/// Empty: unlike the shop handlers it casts nothing and posts no message, so a reply leaves
	/// client state unchanged.
	/// </summary>
	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueueApplyArg roArg, QueueApplyRes roRes)
	{
	}
	
	/// <summary>
	/// Empty as well, so a timeout is silent.
	/// </summary>
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueueApplyArg roArg)
	{
	}
 
	//-------------------------------------------------------------------------
	#endregion
	//-------------------------------------------------------------------------
}
