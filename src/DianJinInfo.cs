/*
 * Three UInt32 counters for one DianJin result, written by Marshal and read by UnMarshal in
 * declaration order; DianJinRes carries a list of these.
 */
using System;
using OBBENOR;

public class DianJinInfo : CData
{
    /// 累计点金次数
    public UInt32 m_dwYuanBaoSpend;
    /// 获得金币
    public UInt32 m_dwGoldCount;
    /// 暴击次数
    public UInt32 m_dwBaoJiCount;


    public DianJinInfo()
    {
        m_dwYuanBaoSpend = 0;
        m_dwGoldCount = 0;
        m_dwBaoJiCount = 0;
    }

    public override void Clear()
    {
        // Zeros all three counters, matching the constructor.
        m_dwYuanBaoSpend = 0;
        m_dwGoldCount = 0;
        m_dwBaoJiCount = 0;
        return;
    }

    public override CData CreateData()
    {
        return new DianJinInfo();
    }


    /// <summary>
    /// Copies by encoding into a new stream and decoding into an instance from CreateData.
    /// </summary>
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
        // Each counter is a UInt32, so a total above 4294967295 cannot be carried.
        os.Marshal( m_dwYuanBaoSpend );           // 累计点金次数
        os.Marshal( m_dwGoldCount );              // 获得金币
        os.Marshal( m_dwBaoJiCount );             // 暴击次数
        return os;
    }


    public override IOctetsStream UnMarshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        os.UnMarshal( ref m_dwYuanBaoSpend );     // 累计点金次数
        os.UnMarshal( ref m_dwGoldCount );        // 获得金币
        os.UnMarshal( ref m_dwBaoJiCount );       // 暴击次数
        return os;
    }


}
