/*
 * Sends protocol 500 and rolls back locally when the server rejects it. If m_bResult is false and
 * there is a current hero, it cancels the requested skill through the hero's learned-skill
 * component and adds that skill's TotalSP. A successful reply changes nothing. The CData overrides
 * downcast to SkillBeginArg and SkillBeginRes and forward to typed overloads.
 */
using System;

public class RpcC2GReq_CastSkillBegin : OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 500;
	public RpcC2GReq_CastSkillBegin()
		: base(PROTOCOL_TYPE, new SkillBeginArg(), new SkillBeginRes())
	{
	}

    public static UInt32 sm_dwTimeout = 50000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, SkillBeginArg roArg, SkillBeginRes roRes)
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2GReq_CastSkillBegin";
	}

	public override UInt32 GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override OBBENOR.CRpc Create()
	{
		return new RpcC2GReq_CastSkillBegin();
	}

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as SkillBeginArg);
	}

	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as SkillBeginArg, roRes as SkillBeginRes);
	}

	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as SkillBeginArg, roRes as SkillBeginRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, SkillBeginArg roArg, SkillBeginRes roRes)
	{
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
        // Both checks are needed: GetComponent is only reached when CurHero is not null, and only
        // a rejected result takes the rollback path.
        if (!roRes.m_bResult && core.Account.CurHero != null)
        {
            global::core.skill.ILearnedSkill learnedSkill = core.Account.CurHero.GetComponent(global::core.unit.EUnitComponentType.LearnedSkill) as global::core.skill.ILearnedSkill;
            if (learnedSkill != null)
            {
                learnedSkill.CancelSkill(roArg.m_wSkillID);
                // CancelSkill runs first, then AddSP receives the skill's TotalSP as its amount.
                // Both calls are keyed by the request's m_wSkillID.
                learnedSkill.AddSP(roArg.m_wSkillID, learnedSkill.TotalSP(roArg.m_wSkillID));
            }
        }
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, SkillBeginArg roArg)
	{
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
	}

}
