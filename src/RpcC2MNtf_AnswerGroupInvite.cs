/********************************************************************
生成日期:	2014-8-18
类    名: 	RpcC2MNtf_AnswerGroupInvite
描    述:	应答组队邀请通知
*********************************************************************/
public class RpcC2MNtf_AnswerGroupInvite : OBBENOR.CRpc
{

	//构造函数
	public RpcC2MNtf_AnswerGroupInvite():
		base(PROTOCOL_TYPE, new AnswerGroupInviteArg(), new AnswerGroupInviteRes())
	{}


	/// <summary>
	/// Passed to the base constructor; 557 is distinct from the other codes shown.
	/// </summary>
	public const uint PROTOCOL_TYPE = 557U;


    //是否可以缓存
    public override bool IsCanCache(){ return true;}

	/// <summary>
	/// Static; 30000 is six times the 5000 used by Ping, and changing it affects every instance
	/// because GetTimeOut reads it on each call.
	/// </summary>
	public static uint sm_dwTimeout = 30000U;

    /// <summary>
    /// Empty, so being called with this RPC does nothing.
    /// </summary>
    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerGroupInviteArg roArg, AnswerGroupInviteRes roRes)
	{}

	//-------------------------------------------------------------------------
	#region 消息处理函数
	//-------------------------------------------------------------------------

	public override string GetName() {	return "RpcC2MNtf_AnswerGroupInvite";	}
	public override uint GetTimeOut()	{	return sm_dwTimeout;			}

	/// <summary>
	/// Returns a new instance with its own AnswerGroupInviteArg and AnswerGroupInviteRes from the
	/// parameterless constructor.
	/// </summary>
	public override OBBENOR.CRpc Create() { return new RpcC2MNtf_AnswerGroupInvite(); }

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) {	OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as AnswerGroupInviteArg); 	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)   { 	OnCall(pNetworkCallBack, dwTcpLinkID, roArg as AnswerGroupInviteArg, roRes as AnswerGroupInviteRes); } 
	/// <summary>
	/// Narrows with "as"; a mismatched CData reaches the typed OnReply as null, which this handler
	/// never reads.
	/// </summary>
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)  {	OnReply(pNetworkCallBack, dwTcpLinkID, roArg as AnswerGroupInviteArg, roRes as AnswerGroupInviteRes);	} 


	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerGroupInviteArg roArg, AnswerGroupInviteRes roRes)
	{
        // A direct cast, so a callback that is not a CCore throws InvalidCastException; the result
        // is not read.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
	}
	
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerGroupInviteArg roArg)
	{
        // Same cast on timeout; no retry or message follows.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
	}
 
	//-------------------------------------------------------------------------
	#endregion
	//-------------------------------------------------------------------------
}
