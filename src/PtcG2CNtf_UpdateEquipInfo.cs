/*
 * A protocol message carrying a role ID and a map from equipment slot to EquipData, kept sorted by
 * slot. Marshal writes the ID and then the map, and UnMarshal reads them in that order into the
 * map created in the constructor. Clear empties that map instead of replacing it. When the message
 * is received, Process hands both values to the account's HeroDevelop to update that role's
 * equipment.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

using GameCore;

public class PtcG2CNtf_UpdateEquipInfo : CProtocol
{
    public UInt32 m_dwRoleID;
    public SortedDictionary<EEquipPart, EquipData> m_oEquipInfo;

    public PtcG2CNtf_UpdateEquipInfo()
        : base(PROTOCOL_TYPE)
    {
        m_dwRoleID = 0;
        m_oEquipInfo = new SortedDictionary<EEquipPart, EquipData>();

    }

    public override void Clear()
    {
        m_dwRoleID = 0;
        m_oEquipInfo.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_UpdateEquipInfo();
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

        cos.Marshal(m_dwRoleID);
        cos.Marshal(m_oEquipInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.UnMarshal(ref m_dwRoleID);
        cos.UnMarshal(m_oEquipInfo);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        // The cast throws InvalidCastException if the callback is not a CCore.
        CCore oCore = (CCore)pNetworkCallBack;
        oCore.Account.HeroDevelop.UpdateEquipInfo(m_dwRoleID, m_oEquipInfo);
    }

    public const UInt32 PROTOCOL_TYPE = 0x1ed;  //493
}
