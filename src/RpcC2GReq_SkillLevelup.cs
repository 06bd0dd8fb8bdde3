/********************************************************************
生成日期:	2014-06-06
类    名: 	RpcC2GReq_SkillLevelup
描    述:	角色技能升级
*********************************************************************/
public class RpcC2GReq_SkillLevelup : OBBENOR.CRpc
{

	//构造函数
	public RpcC2GReq_SkillLevelup():
		base(PROTOCOL_TYPE, new SkillLevelupReqArg(), new SkillLevelupReqRes())
	{}


	/// <summary>
	/// Passed to the base constructor; 215 is distinct from the other codes here.
	/// </summary>
	public const uint PROTOCOL_TYPE = 215U;


    //是否可以缓存
    public override bool IsCanCache(){ return true;}

	public static uint sm_dwTimeout = 5000U;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SkillLevelupReqArg roArg, SkillLevelupReqRes roRes)
	{}

	//-------------------------------------------------------------------------
	#region 消息处理函数
	//-------------------------------------------------------------------------

	public override string GetName() {	return "RpcC2GReq_SkillLevelup";	}
	public override uint GetTimeOut()	{	return sm_dwTimeout;			}

	public override OBBENOR.CRpc Create() { return new RpcC2GReq_SkillLevelup(); }

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) {	OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as SkillLevelupReqArg); 	}
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)   { 	OnCall(pNetworkCallBack, dwTcpLinkID, roArg as SkillLevelupReqArg, roRes as SkillLevelupReqRes); } 
	/// <summary>
	/// Narrows with "as"; a mismatched CData reaches the typed OnReply as null.
	/// </summary>
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)  {	OnReply(pNetworkCallBack, dwTcpLinkID, roArg as SkillLevelupReqArg, roRes as SkillLevelupReqRes);	} 


	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SkillLevelupReqArg roArg, SkillLevelupReqRes roRes)
	{
        // A direct cast, so a callback that is not a CCore throws InvalidCastException before any
        // hero is touched.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
        if (roRes.m_eErrCode == 0)
        {
            HeroInfo hInfo = core.GetAccount().GetSingleHero(roArg.m_dwRoleID);
            if (hInfo == null)
            {
                // Returning here also skips the notice and the SkillLevelupMessage, so listeners
                // hear nothing when the hero is not in the account.
                return;
            }
            // Linear scan of the hero's skill list; if no entry has the requested group ID, no
            // level changes but the notice below still refreshes.
            for (int i = 0; i < hInfo.m_oSkillLevel.Count; i++)
            {
                SkillInfo sInfo = hInfo.m_oSkillLevel[i];
                if (sInfo.m_wSkillGroupID == roArg.m_wSkillGroupID)
                {
                    // Takes the level from the server's result rather than adding one, e.g. a
                    // reply level of 4 sets 4 even if the entry held 2.
                    sInfo.m_wSkillLevel = roRes.m_wSkillLevel;
                    // Stops at the first match, so a duplicate group ID further on keeps its old
                    // level.
                    break;
                }
            }
            core.NoticeProcessor.UpdateHeroNotice(roArg.m_dwRoleID);
        }
        // Posted for failures too, with the error code; on success it follows the level change and
        // the notice.
        GameCore.SkillLevelupMessage msg = new GameCore.SkillLevelupMessage(roArg.m_dwRoleID, roArg.m_wSkillGroupID, roRes.m_eErrCode);
        core.MessageDispatcher.PostMessage(msg);
	}
	
	/// <summary>
	/// Empty, so a timed-out upgrade posts nothing.
	/// </summary>
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SkillLevelupReqArg roArg)
	{
	}
 
	//-------------------------------------------------------------------------
	#endregion
	//-------------------------------------------------------------------------
}
