/*
 * One level row for DianJin: the level, the experience needed to reach the next one, and gold and
 * TiLi rewards. All four are UInt32, moved through Marshal and UnMarshal in that order, and Clone
 * copies the row by round-tripping it through a new stream.
 */
using System;
using OBBENOR;

public class DianJinLevel : CData
{
    /// 点金等级
    public UInt32 m_dwDianJinLevel;
    /// 升下一级所需经验
    public UInt32 m_dwDianJinExp;
    /// 通关后获得金币
    public UInt32 m_dwRewardGold;
    /// 通关后额外获得的体力值
    public UInt32 m_dwRewardTiLi;


    public DianJinLevel()
    {
        // Every field starts at zero, and Clear restores the same values.
        m_dwDianJinLevel = 0;
        m_dwDianJinExp = 0;
        m_dwRewardGold = 0;
        m_dwRewardTiLi = 0;
    }

    public override void Clear()
    {
        m_dwDianJinLevel = 0;
        m_dwDianJinExp = 0;
        m_dwRewardGold = 0;
        m_dwRewardTiLi = 0;
        return;
    }

    public override CData CreateData()
    {
        return new DianJinLevel();
    }


    public override CData Clone()
    {
        COctetsStream oStream = new COctetsStream();
        CData clone = CreateData();
        oStream.Marshal( this );
        oStream.UnMarshal( clone );
        return clone;
    }


    public override IOctetsStream Marshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        os.Marshal( m_dwDianJinLevel );           // 点金等级
        os.Marshal( m_dwDianJinExp );             // 升下一级所需经验
        os.Marshal( m_dwRewardGold );             // 通关后获得金币
        os.Marshal( m_dwRewardTiLi );             // 通关后额外获得的体力值
        return os;
    }


    public override IOctetsStream UnMarshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        // Reads in the same order Marshal writes; since the four fields share one type, a reorder
        // would not fail but would put each value in the wrong field.
        os.UnMarshal( ref m_dwDianJinLevel );     // 点金等级
        os.UnMarshal( ref m_dwDianJinExp );       // 升下一级所需经验
        os.UnMarshal( ref m_dwRewardGold );       // 通关后获得金币
        os.UnMarshal( ref m_dwRewardTiLi );       // 通关后额外获得的体力值
        return os;
    }


}
