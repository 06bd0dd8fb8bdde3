/*
 * Handles the reply to protocol 212. On success it writes the reply's equip level into the
 * requested part of the hero's m_oEquipInfo and refreshes that hero's notice. It then posts an
 * EquipLevelupMessage with the role, part, level-up count, m_wBaojiCount, saved gold and error
 * code. The CData overrides downcast and forward to typed overloads.
 */
using System;

public class RpcC2GReq_EquipLevelup : OBBENOR.CRpc
{
    public const uint PROTOCOL_TYPE = 212;
    public RpcC2GReq_EquipLevelup()
        : base(PROTOCOL_TYPE, new EquipLevelupReqArg(), new EquipLevelupReqRes())
    {
    }

    public static UInt32 sm_dwTimeout = 5000;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, EquipLevelupReqArg roArg, EquipLevelupReqRes roRes)
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2GReq_EquipLevelup";
    }

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        return new RpcC2GReq_EquipLevelup();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as EquipLevelupReqArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as EquipLevelupReqArg, roRes as EquipLevelupReqRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as EquipLevelupReqArg, roRes as EquipLevelupReqRes);
    }

    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, EquipLevelupReqArg roArg, EquipLevelupReqRes roRes)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
        if (roRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            HeroInfo info = core.GetAccount().GetSingleHero(roArg.m_dwRoleID);
            // An unknown hero returns early, which also skips the EquipLevelupMessage below.
            // Listeners hear nothing in that case, even though the reply succeeded.
            if (info == null)
            {
                return;
            }

            // A part missing from m_oEquipInfo is not created. The new level is dropped, but the
            // hero notice still refreshes.
            if (info.m_oEquipInfo.ContainsKey(roArg.m_eEquipPart))
            {
                info.m_oEquipInfo[roArg.m_eEquipPart].m_wEquipLevel = roRes.m_wEquipLevel;
            }
            core.NoticeProcessor.UpdateHeroNotice(roArg.m_dwRoleID);
        }

        // This is posted for failed replies too. Apart from the request's role and part, its
        // fields come straight from the reply.
        GameCore.EquipLevelupMessage message = new GameCore.EquipLevelupMessage(roArg.m_dwRoleID, roArg.m_eEquipPart, roRes.m_wLevelUpCount, roRes.m_wBaojiCount, roRes.m_nSaveGold, roRes.m_eErrCode);
        core.MessageDispatcher.PostMessage(message);
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, EquipLevelupReqArg roArg)
    {
    }

}
