/*
 * A protocol message reporting the result of an automatic equipment level-up for one role: error
 * code, role ID, level-up count, Baoji count and saved gold. Marshal and UnMarshal handle these
 * five fields in declaration order, and Clone copies through a new stream. When the message is
 * received, Process first refreshes the hero notices for that role. It then posts an
 * EquipLevelupMessage built from the fields.
 */
using System;

using OBBENOR;

using GameCore;

public class PtcG2CAck_AutoEquipLevelup : CProtocol
{
    public ECliRetCode m_eErrCode;
    public UInt32 m_dwRoleID;
    public UInt16 m_wLevelUpCount;
    public UInt16 m_wBaojiCount;
    public int m_nSaveGold;

    public PtcG2CAck_AutoEquipLevelup()
        : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwRoleID = 0;
        m_wLevelUpCount = 0;
        m_wBaojiCount = 0;
        m_nSaveGold = 0;
    }

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwRoleID = 0;
        m_wLevelUpCount = 0;
        m_wBaojiCount = 0;
        m_nSaveGold = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_AutoEquipLevelup();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cl = CreateData();

        os.Marshal(this);
        os.UnMarshal(cl);
        return cl;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.Marshal(m_eErrCode);
        cos.Marshal(m_dwRoleID);
        cos.Marshal(m_wLevelUpCount);
        cos.Marshal(m_wBaojiCount);
        cos.Marshal(m_nSaveGold);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.UnMarshal(ref m_eErrCode);
        cos.UnMarshal(ref m_dwRoleID);
        cos.UnMarshal(ref m_wLevelUpCount);
        cos.UnMarshal(ref m_wBaojiCount);
        cos.UnMarshal(ref m_nSaveGold);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        // The callback is cast to CCore, so Process throws InvalidCastException if it is handed
        // any other INetworkCallBack.
        CCore oCore = (CCore)pNetworkCallBack;
        oCore.NoticeProcessor.UpdateHeroNotice(m_dwRoleID);

        // This protocol carries no slot, so EQUIP_PART_NONE is passed as the slot. The error code
        // is forwarded unchanged, whether or not it is ECRC_SUCCESS.
        EquipLevelupMessage oEquipLevelupMessage = new EquipLevelupMessage(m_dwRoleID, EEquipPart.EQUIP_PART_NONE,
            m_wLevelUpCount, m_wBaojiCount, m_nSaveGold, m_eErrCode);
        oCore.MessageDispatcher.PostMessage(oEquipLevelupMessage);
    }

    public const UInt32 PROTOCOL_TYPE = 0x1ec;  //492
}
