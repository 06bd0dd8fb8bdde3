/********************************************************************
生成日期:	2014-9-15
类    名: 	RpcC2MReq_AnswerCollection
描    述:	答题收集
*********************************************************************/
public class RpcC2MReq_AnswerCollection : OBBENOR.CRpc
{

	//构造函数
	public RpcC2MReq_AnswerCollection():
		base(PROTOCOL_TYPE, new AnswerCollectionArg(), new AnswerCollectionRes())
	{}


	/// <summary>
	/// Given to the base constructor; 686 is distinct from the other codes here.
	/// </summary>
	public const uint PROTOCOL_TYPE = 686U;


    //是否可以缓存
    public override bool IsCanCache(){ return true;}

	/// <summary>
	/// Static and writable; GetTimeOut reads it on each call, so a change reaches every instance.
	/// </summary>
	public static uint sm_dwTimeout = 30000U;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerCollectionArg roArg, AnswerCollectionRes roRes)
	{}

	//-------------------------------------------------------------------------
	#region 消息处理函数
	//-------------------------------------------------------------------------

	public override string GetName() {	return "RpcC2MReq_AnswerCollection";	}
	public override uint GetTimeOut()	{	return sm_dwTimeout;			}

	/// <summary>
	/// Builds a fresh instance with new AnswerCollectionArg and AnswerCollectionRes through the
	/// parameterless constructor.
	/// </summary>
	public override OBBENOR.CRpc Create() { return new RpcC2MReq_AnswerCollection(); }

	/// <summary>
	/// Narrows with "as"; any other CData type reaches the typed OnTimeOut as null.
	/// </summary>
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) {	OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as AnswerCollectionArg); 	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)   { 	OnCall(pNetworkCallBack, dwTcpLinkID, roArg as AnswerCollectionArg, roRes as AnswerCollectionRes); } 
	/// <summary>
	/// The narrower static types make this call pick the typed overload instead of recursing into
	/// this override.
	/// </summary>
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)  {	OnReply(pNetworkCallBack, dwTcpLinkID, roArg as AnswerCollectionArg, roRes as AnswerCollectionRes);	} 


	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerCollectionArg roArg, AnswerCollectionRes roRes)
	{
        // A direct cast, so a callback other than a CCore throws InvalidCastException; that cast
        // is all a reply does.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
	}
	
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerCollectionArg roArg)
	{
        // Timeouts do only the same cast, so no state changes and no message is posted.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
	}
 
	//-------------------------------------------------------------------------
	#endregion
	//-------------------------------------------------------------------------
}
