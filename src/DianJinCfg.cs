/*
 * Holds two UInt32 config values, a required VIP level and a rate, marshalled level first; Clone
 * copies them through a new stream.
 */
using System;
using OBBENOR;

public class DianJinCfg : CData
{
    /// 点金手指需要到达的VIP等级
    public UInt32 m_dwDianJinLogicLevel;
    /// 点金手指暴击的概率（万分比）
    public UInt32 m_dwDianJinRate;


    public DianJinCfg()
    {
        // Both start at zero, which Clear restores.
        m_dwDianJinLogicLevel = 0;
        m_dwDianJinRate = 0;
    }

    public override void Clear()
    {
        m_dwDianJinLogicLevel = 0;
        m_dwDianJinRate = 0;
        return;
    }

    public override CData CreateData()
    {
        return new DianJinCfg();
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
        os.Marshal( m_dwDianJinLogicLevel );      // 点金手指需要到达的VIP等级
        // The rate is in parts per ten thousand, so 2500 means 25 percent and 10000 means 100
        // percent; nothing here caps it at 10000.
        os.Marshal( m_dwDianJinRate );            // 点金手指暴击的概率（万分比）
        return os;
    }


    public override IOctetsStream UnMarshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        os.UnMarshal( ref m_dwDianJinLogicLevel ); // 点金手指需要到达的VIP等级
        os.UnMarshal( ref m_dwDianJinRate );      // 点金手指暴击的概率（万分比）
        return os;
    }


}
