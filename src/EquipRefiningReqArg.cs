/*
 * Carries a role ID, an equipment slot and a sorted map of 32-bit keys to 32-bit values for a
 * refining request. The constructor creates the map once and Clear only empties it, so UnMarshal
 * fills the existing instance rather than replacing it. The fields go on the stream as role ID,
 * slot, then map.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

public class EquipRefiningReqArg : CData
{
    public UInt32 m_dwRoleID;
    public EEquipPart m_eEquipPart;
    public SortedDictionary<UInt32, UInt32> m_oEquipIDMap;

    public EquipRefiningReqArg()
    {
        m_dwRoleID = 0;
        m_eEquipPart = EEquipPart.EQUIP_PART_NONE;
        m_oEquipIDMap = new SortedDictionary<UInt32, UInt32>();
    }

    public override void Clear()
    {
        m_dwRoleID = 0;
        m_eEquipPart = EEquipPart.EQUIP_PART_NONE;
        m_oEquipIDMap.Clear();
    }

    public override CData CreateData()
    {
        return new EquipRefiningReqArg();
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
        cos.Marshal(m_oEquipIDMap);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.UnMarshal(ref m_dwRoleID);
        cos.UnMarshal(ref m_eEquipPart);
        // The map is passed without ref, so it must already exist. Clone reads into a fresh
        // instance whose map starts empty.
        cos.UnMarshal(m_oEquipIDMap);
        return os;
    }
}
