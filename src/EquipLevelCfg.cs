/*
 * Pairs a 16-bit equipment level with a signed int cost, and both are zeroed on construction and
 * by Clear. Marshal writes the level and then the cost, and UnMarshal reads them in that same
 * order. Clone copies by writing this object to a new COctetsStream and reading it back into a
 * fresh instance created by CreateData.
 */
using System;

using OBBENOR;

public class EquipLevelCfg : CData
{
    public UInt16 m_wEquipLevel;
    public int m_nLevelUpCost;

    public EquipLevelCfg()
    {
        m_wEquipLevel = 0;
        m_nLevelUpCost = 0;
    }

    public override void Clear()
    {
        m_wEquipLevel = 0;
        m_nLevelUpCost = 0;
    }

    public override CData CreateData()
    {
        return new EquipLevelCfg();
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

        cos.Marshal(m_wEquipLevel);
        cos.Marshal(m_nLevelUpCost);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.UnMarshal(ref m_wEquipLevel);
        cos.UnMarshal(ref m_nLevelUpCost);
        return os;
    }
}
