/********************************************************************
生成日期:	2014-9-22
类    名: 	RpcC2MReq_AnswerFight
描    述:	抢答战斗
*********************************************************************/
public class RpcC2MReq_AnswerFight : OBBENOR.CRpc
{

	//构造函数
	public RpcC2MReq_AnswerFight():
		base(PROTOCOL_TYPE, new AnswerFightArg(), new AnswerFightRes())
	{}


	/// <summary>
	/// Handed to the base constructor; 816 is distinct from the other codes shown.
	/// </summary>
	public const uint PROTOCOL_TYPE = 816U;


    //是否可以缓存
    public override bool IsCanCache(){ return true;}

	/// <summary>
	/// Static, so one assignment changes what GetTimeOut returns for every instance; 10000 is a
	/// third of the 30000 used by the answer collection RPC.
	/// </summary>
	public static uint sm_dwTimeout = 10000U;

    /// <summary>
    /// Empty, so being called with this RPC changes nothing.
    /// </summary>
    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerFightArg roArg, AnswerFightRes roRes)
	{}

	//-------------------------------------------------------------------------
	#region 消息处理函数
	//-------------------------------------------------------------------------

	public override string GetName() {	return "RpcC2MReq_AnswerFight";	}
	public override uint GetTimeOut()	{	return sm_dwTimeout;			}

	/// <summary>
	/// Returns a new instance with fresh AnswerFightArg and AnswerFightRes objects.
	/// </summary>
	public override OBBENOR.CRpc Create() { return new RpcC2MReq_AnswerFight(); }

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) {	OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as AnswerFightArg); 	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)   { 	OnCall(pNetworkCallBack, dwTcpLinkID, roArg as AnswerFightArg, roRes as AnswerFightRes); } 
	/// <summary>
	/// Narrows both values with "as"; a mismatched type arrives as null, and the typed OnReply
	/// never reads it.
	/// </summary>
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)  {	OnReply(pNetworkCallBack, dwTcpLinkID, roArg as AnswerFightArg, roRes as AnswerFightRes);	} 


	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerFightArg roArg, AnswerFightRes roRes)
	{
        // A direct cast, so a callback other than a CCore throws InvalidCastException; nothing
        // from the result is applied.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
	}
	
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerFightArg roArg)
	{
        // Same cast on timeout; nothing else happens.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
	}
 
	//-------------------------------------------------------------------------
	#endregion
	//-------------------------------------------------------------------------
}
