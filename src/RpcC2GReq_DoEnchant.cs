/*
 * Handles the reply to protocol 422. It stores the server's new enchant value under the requested
 * kungfu position in the hero's m_oEnchantInfo, then refreshes that hero's enchant notice. Failed
 * replies and unknown heroes leave state untouched, and no message is posted either way. The core
 * is reached through CSingletonCore, not the callback argument. The CData overrides downcast and
 * forward to typed overloads.
 */
using System;

public class RpcC2GReq_DoEnchant : OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 422;
	public RpcC2GReq_DoEnchant()
		: base(PROTOCOL_TYPE, new EnchantReqArg(), new EnchantReqRes())
	{
	}

	public static UInt32 sm_dwTimeout = 5000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, EnchantReqArg roArg, EnchantReqRes roRes)
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2GReq_DoEnchant";
	}

	public override UInt32 GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override OBBENOR.CRpc Create()
	{
		return new RpcC2GReq_DoEnchant();
	}

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as EnchantReqArg);
	}

	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as EnchantReqArg, roRes as EnchantReqRes);
	}

	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as EnchantReqArg, roRes as EnchantReqRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, EnchantReqArg roArg, EnchantReqRes roRes)
	{
		if (roRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
		{
			HeroInfo hero = GameCore.CSingletonCore.Instance().Core.GetAccount().GetSingleHero(roArg.m_dwRoleID);
			// A missing hero returns before the notice update, so nothing is refreshed for an
			// unknown role ID.
			if (hero == null)
			{
				return;
			}
			// Branching on ContainsKey sets the value whether or not the position was present,
			// keeping one entry per position.
			if (hero.m_oEnchantInfo.ContainsKey(roArg.m_eKungfuPos))
			{
				hero.m_oEnchantInfo[roArg.m_eKungfuPos] = roRes.m_dwNewEnchantValue;
			}
			else
			{
				hero.m_oEnchantInfo.Add(roArg.m_eKungfuPos, roRes.m_dwNewEnchantValue);
			}
			GameCore.CSingletonCore.Instance().Core.NoticeProcessor.UpdateEnchantNotice(roArg.m_dwRoleID);
		}
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, EnchantReqArg roArg)
	{
	}

}
