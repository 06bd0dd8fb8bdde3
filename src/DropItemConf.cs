/*
 * Configures one item candidate inside a drop entry: item ID, a quantity range given by two
 * bounds, two probability values, an n-type byte and three values for the simulated k-roll scheme
 * named in the field comments. It holds only scalars, so Marshal and UnMarshal move them directly
 * through the stream in one fixed order, and Clone copies by round-tripping through a new
 * COctetsStream.
 */
using OBBENOR;
using GameCore;

public class DropItemConf : OBBENOR.CData
{
    public DropItemConf() : base()
    {
        m_dwItemID = 0;
        m_wItemNumRand1 = 0;
        m_wItemNumRand2 = 0;
        m_wItemProb1 = 0;
        m_wItemProb2 = 0;
        m_btNType = 0;
        m_wFakeK = 0;
        m_wFakeRand1 = 0;
        m_wFakeRand2 = 0;
    }
    public override void Clear()
    {
        m_dwItemID = 0;
        m_wItemNumRand1 = 0;
        m_wItemNumRand2 = 0;
        m_wItemProb1 = 0;
        m_wItemProb2 = 0;
        m_btNType = 0;
        m_wFakeK = 0;
        m_wFakeRand1 = 0;
        m_wFakeRand2 = 0;
    }
    public override CData CreateData()
    {
        return new DropItemConf();
    }
    public override CData Clone()
    {
        COctetsStream s = new COctetsStream();
        CData n = CreateData();

        s.Marshal(this);
        s.UnMarshal(n);
        return n;
    }
    /// <summary>
    /// Nine fields in declaration order; m_btNType is the only byte and m_dwItemID the only uint,
    /// the rest are ushorts, so reordering changes the width read at each position.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        os.Marshal(m_dwItemID);
        os.Marshal(m_wItemNumRand1);
        os.Marshal(m_wItemNumRand2);
        os.Marshal(m_wItemProb1);
        os.Marshal(m_wItemProb2);
        os.Marshal(m_btNType);
        os.Marshal(m_wFakeK);
        os.Marshal(m_wFakeRand1);
        os.Marshal(m_wFakeRand2);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        os.UnMarshal(ref m_dwItemID);
        os.UnMarshal(ref m_wItemNumRand1);
        os.UnMarshal(ref m_wItemNumRand2);
        os.UnMarshal(ref m_wItemProb1);
        os.UnMarshal(ref m_wItemProb2);
        os.UnMarshal(ref m_btNType);
        os.UnMarshal(ref m_wFakeK);
        os.UnMarshal(ref m_wFakeRand1);
        os.UnMarshal(ref m_wFakeRand2);
        return os;
    }
    public uint m_dwItemID;  //物品ID
    /// <summary>
    /// Paired with m_wItemNumRand2 as the two ends of the quantity interval.
    /// </summary>
    public ushort m_wItemNumRand1;  //物品数量区间
    public ushort m_wItemNumRand2;  
    public ushort m_wItemProb1;  //物品掉落概率
    public ushort m_wItemProb2;  
    public byte m_btNType;  //n投机制产生的随机数判定
    /// <summary>
    /// Together with m_wFakeRand1 and m_wFakeRand2 these are the values of the fake k-roll scheme;
    /// this class only stores them.
    /// </summary>
    public ushort m_wFakeK;  //模拟k投塞子的宏
    public ushort m_wFakeRand1;  
    public ushort m_wFakeRand2;  
}
