/*
 * Pairs a 16-bit equipment quality with a 32-bit experience value, and both are zeroed on
 * construction and by Clear. Marshal writes quality then experience, and UnMarshal reads them in
 * that order. Clone makes a copy by writing this object to a new stream and reading it into a
 * fresh instance from CreateData.
 */
using System;

using OBBENOR;

public class EquipGrowCfg : CData
{
    public UInt16 m_wEquipQuality;
    public UInt32 m_dwQualityExp;

    public EquipGrowCfg()
    {
        m_wEquipQuality = 0;
        m_dwQualityExp = 0;
    }

    public override void Clear()
    {
        m_wEquipQuality = 0;
        m_dwQualityExp = 0;
    }

    public override CData CreateData()
    {
        return new EquipGrowCfg();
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

        cos.Marshal(m_wEquipQuality);
        cos.Marshal(m_dwQualityExp);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.UnMarshal(ref m_wEquipQuality);
        cos.UnMarshal(ref m_dwQualityExp);
        return os;
    }
}
