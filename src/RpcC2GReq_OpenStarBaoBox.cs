/********************************************************************
生成日期:	2014-05-30
类    名: 	RpcC2GReq_OpenStarBaoBox
描    述:	客户端对宝箱关开宝箱的请求
*********************************************************************/
public class RpcC2GReq_OpenStarBaoBox : OBBENOR.CRpc
{

	//构造函数
	public RpcC2GReq_OpenStarBaoBox():
		base(PROTOCOL_TYPE, new OpenStarBaoBoxArg(), new OpenStarBaoBoxRes())
	{}


	/// <summary>
	/// Identifies this RPC to the base constructor; 416 is distinct from the other codes here.
	/// </summary>
	public const uint PROTOCOL_TYPE = 416U;


	/// <summary>
	/// Twice the 5000 used by the shop requests; static, so changing it alters GetTimeOut for every
	/// instance.
	/// </summary>
	public static uint sm_dwTimeout = 10000U;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OpenStarBaoBoxArg roArg, OpenStarBaoBoxRes roRes)
	{}

	//-------------------------------------------------------------------------
	#region 消息处理函数
	//-------------------------------------------------------------------------

	public override string GetName() {	return "RpcC2GReq_OpenStarBaoBox";	}
	public override uint GetTimeOut()	{	return sm_dwTimeout;			}

	/// <summary>
	/// Returns a new instance built by the parameterless constructor, so each copy gets its own
	/// argument and result objects.
	/// </summary>
	public override OBBENOR.CRpc Create() { return new RpcC2GReq_OpenStarBaoBox(); }

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) {	OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as OpenStarBaoBoxArg); 	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)   { 	OnCall(pNetworkCallBack, dwTcpLinkID, roArg as OpenStarBaoBoxArg, roRes as OpenStarBaoBoxRes); } 
	/// <summary>
	/// Narrows both CData values with "as"; a mismatched type reaches the typed OnReply as null.
	/// </summary>
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)  {	OnReply(pNetworkCallBack, dwTcpLinkID, roArg as OpenStarBaoBoxArg, roRes as OpenStarBaoBoxRes);	} 


	/// <summary>
	/// Passes the chapter, difficulty and index from the original request, along with the whole
	/// result, to the campaign. No error code is checked here, so the campaign receives failed
	/// results too.
	/// </summary>
	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OpenStarBaoBoxArg roArg, OpenStarBaoBoxRes roRes)
	{
        ((GameCore.CCore)pNetworkCallBack).GetCampaign().OnOpenStarBaoBox(roArg.m_wChapterID, roArg.m_wDifficult, roArg.m_dwIndex, roRes);
    }
	
	/// <summary>
	/// Does nothing on timeout, so the campaign is not told that no reply came.
	/// </summary>
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OpenStarBaoBoxArg roArg)
	{
	}
 
	//-------------------------------------------------------------------------
	#endregion
	//-------------------------------------------------------------------------
}
