/*
 * Pairs a skill level with its money cost, and copies itself through a marshal and unmarshal round
 * trip in a new stream.
 */
using OBBENOR;

// SkillLevelCfg
public class SkillLevelCfg : CData
{
    // 技能等级
    public uint m_dwSkillLevel;
    // 升级花费
    public int m_nCostMoney;

    public SkillLevelCfg()
    {
        m_dwSkillLevel = 0;
        m_nCostMoney = 0;
    }
    public override void Clear()
    {
        m_dwSkillLevel = 0;
        m_nCostMoney = 0;
    }
    public override CData CreateData() { return new SkillLevelCfg();}
    public override CData Clone()
    {
        COctetsStream beClone = new COctetsStream();
        CData clone = CreateData();
        beClone.Marshal((CData)this);
        beClone.UnMarshal(clone);
        return clone;
    }
    /// <summary>
    /// This class has no enums or lists, so it needs no cast and any IOctetsStream implementation
    /// works. The level is written before the cost and must be read in that order.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        os.Marshal(m_dwSkillLevel);
        os.Marshal(m_nCostMoney);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        os.UnMarshal(ref m_dwSkillLevel);
        os.UnMarshal(ref m_nCostMoney);
        return os;
    }
}
