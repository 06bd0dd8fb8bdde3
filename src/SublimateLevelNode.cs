/*
 * Holds one entry of quality, resource cost and hero level, the element type that SublimateCfg
 * keeps in its node list. Each field is written and read in declaration order, with the quality
 * enum going through the COctetsStream cast.
 */
using OBBENOR;

// SublimateLevelNode
public class SublimateLevelNode : CData
{
    // 英雄品质
    public EQuality m_eQuality;
    // 花费资源
    public uint m_dwYuanbao;
    // 英雄等级
    public ushort m_wHeroLevel;

    public SublimateLevelNode()
    {
        // QUALITY_NONE and zeros are the reset state shared by the constructor and Clear, so an
        // entry that was never read has no quality set.
        m_eQuality = EQuality.QUALITY_NONE;
        m_dwYuanbao = 0;
        m_wHeroLevel = 0;
    }
    public override void Clear()
    {
        m_eQuality = EQuality.QUALITY_NONE;
        m_dwYuanbao = 0;
        m_wHeroLevel = 0;
    }
    public override CData CreateData() { return new SublimateLevelNode();}
    public override CData Clone()
    {
        COctetsStream beClone = new COctetsStream();
        CData clone = CreateData();
        beClone.Marshal((CData)this);
        beClone.UnMarshal(clone);
        return clone;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream s = (COctetsStream)os;
        s.Marshal(m_eQuality);
        os.Marshal(m_dwYuanbao);
        os.Marshal(m_wHeroLevel);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream s = (COctetsStream)os;
        s.UnMarshal(ref m_eQuality);
        os.UnMarshal(ref m_dwYuanbao);
        os.UnMarshal(ref m_wHeroLevel);
        return os;
    }
}
