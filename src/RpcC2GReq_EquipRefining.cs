/*
 * Handles the reply to protocol 213. On success it copies the reply's equip ID and equip exp into
 * the requested part of the hero's m_oEquipInfo and refreshes that hero's equip notice. It then
 * posts an EquipRefiningMessage with the role, part, error code and m_bEvolutionSuccess. The CData
 * overrides downcast and forward to typed overloads.
 */
using System;

public class RpcC2GReq_EquipRefining : OBBENOR.CRpc
{
    public const uint PROTOCOL_TYPE = 213;
    public RpcC2GReq_EquipRefining()
        : base(PROTOCOL_TYPE, new EquipRefiningReqArg(), new EquipRefiningReqRes())
    {
    }

    public static UInt32 sm_dwTimeout = 5000;

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, EquipRefiningReqArg roArg, EquipRefiningReqRes roRes)
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2GReq_EquipRefining";
    }

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override OBBENOR.CRpc Create()
    {
        return new RpcC2GReq_EquipRefining();
    }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as EquipRefiningReqArg);
    }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as EquipRefiningReqArg, roRes as EquipRefiningReqRes);
    }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as EquipRefiningReqArg, roRes as EquipRefiningReqRes);
    }

    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, EquipRefiningReqArg roArg, EquipRefiningReqRes roRes)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
        if (roRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            HeroInfo info = core.GetAccount().GetSingleHero(roArg.m_dwRoleID);
            if (info == null)
            {
                // Returning here also skips the EquipRefiningMessage, so a successful reply for an
                // unknown hero produces no message.
                return;
            }
            // Only existing parts are updated, and a missing part stays absent. Both fields are
            // written together, so the ID and the exp come from the same reply.
            if (info.m_oEquipInfo.ContainsKey(roArg.m_eEquipPart))
            {
                info.m_oEquipInfo[roArg.m_eEquipPart].m_dwEquipID = roRes.m_dwEquipID;
                info.m_oEquipInfo[roArg.m_eEquipPart].m_dwEquipExp = roRes.m_dwEquipExp;
            }
            core.NoticeProcessor.UpdateEquipNotice(roArg.m_dwRoleID);
        }

        // Failed replies reach this point too, and the message carries the reply's
        // m_bEvolutionSuccess alongside the error code.
        GameCore.EquipRefiningMessage message = new GameCore.EquipRefiningMessage(roArg.m_dwRoleID, roArg.m_eEquipPart, roRes.m_eErrCode, roRes.m_bEvolutionSuccess);
        core.MessageDispatcher.PostMessage(message);
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID, EquipRefiningReqArg roArg)
    {
    }

}
