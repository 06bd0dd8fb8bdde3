/*
 * Carries a role ID, an equipment slot and a once flag for an equipment level-up request.
 * Construction and Clear set the slot to EQUIP_PART_NONE, so a request built without choosing a
 * slot still serialises a defined value. The fields go on the stream as role ID, slot, then flag,
 * and UnMarshal must read them in that order for Clone's round trip to work.
 */
using System;

using OBBENOR;

public class EquipLevelupReqArg : CData
{
    public UInt32 m_dwRoleID;
    public EEquipPart m_eEquipPart;
    public bool m_bOnce;

    public EquipLevelupReqArg()
    {
        m_dwRoleID = 0;
        m_eEquipPart = EEquipPart.EQUIP_PART_NONE;
        m_bOnce = false;
    }

    public override void Clear()
    {
        m_dwRoleID = 0;
        m_eEquipPart = EEquipPart.EQUIP_PART_NONE;
        m_bOnce = false;
    }

    public override CData CreateData()
    {
        return new EquipLevelupReqArg();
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
        cos.Marshal(m_eEquipPart);
        cos.Marshal(m_bOnce);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.UnMarshal(ref m_dwRoleID);
        cos.UnMarshal(ref m_eEquipPart);
        cos.UnMarshal(ref m_bOnce);
        return os;
    }
}
