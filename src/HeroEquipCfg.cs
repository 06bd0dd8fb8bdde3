/*
 * Maps each EQuality to an AllEquip entry for one role ID, held in a SortedDictionary so the
 * entries stay ordered by quality key. Marshal writes the role ID and then the map, and UnMarshal
 * reads them in that order, filling the existing map instance. Clear zeroes the ID and empties the
 * map but keeps the same dictionary object.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

public class HeroEquipCfg : CData
{
    public UInt32 m_dwRoleID;
    public SortedDictionary<EQuality, AllEquip> m_oQualityEquip;

    public HeroEquipCfg()
    {
        m_dwRoleID = 0;
        m_oQualityEquip = new SortedDictionary<EQuality, AllEquip>();
    }

    public override void Clear()
    {
        m_dwRoleID = 0;
        m_oQualityEquip.Clear();
    }

    public override CData CreateData()
    {
        return new HeroEquipCfg();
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
        cos.Marshal(m_oQualityEquip);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.UnMarshal(ref m_dwRoleID);
        cos.UnMarshal(m_oQualityEquip);
        return os;
    }
}
