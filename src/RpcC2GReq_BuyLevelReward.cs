/*
 * Sends protocol 723. On a successful reply it adds the request's level to m_oBoughtLevels on the
 * account main data, then asks the notice processor to refresh the level reward notice. The CData
 * overrides downcast to BuyLevelRewardArg and BuyLevelRewardRes and forward to typed overloads.
 * The typed call and timeout handlers do nothing beyond a cast.
 */
using System;

public class RpcC2GReq_BuyLevelReward : OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 723;
	public RpcC2GReq_BuyLevelReward()
		: base(PROTOCOL_TYPE, new BuyLevelRewardArg(), new BuyLevelRewardRes())
	{
	}

	public static UInt32 sm_dwTimeout = 10000;

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, BuyLevelRewardArg roArg, BuyLevelRewardRes roRes)
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2GReq_BuyLevelReward";
	}

	public override UInt32 GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override OBBENOR.CRpc Create()
	{
		return new RpcC2GReq_BuyLevelReward();
	}

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as BuyLevelRewardArg);
	}

	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as BuyLevelRewardArg, roRes as BuyLevelRewardRes);
	}

	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as BuyLevelRewardArg, roRes as BuyLevelRewardRes);
	}

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, BuyLevelRewardArg roArg, BuyLevelRewardRes roRes)
	{
		GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
        // Only a successful reply touches account data. The level is taken from the request
        // argument, not from the reply. It is added before UpdateLevelReward runs, so the refresh
        // sees the new level.
        if (roRes.m_bSucceed)
        {
            core.Account.AccountInfo.m_oAccountMainData.m_oLevelRewards.m_oBoughtLevels.Add(roArg.m_wLevel);
            core.NoticeProcessor.UpdateLevelReward();
        }
		
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, BuyLevelRewardArg roArg)
	{
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
	}

}
