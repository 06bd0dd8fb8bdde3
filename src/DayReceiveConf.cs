/*
 * One row of a daily receive table: a day number, a gift item ID with its count, and a yuanbao
 * amount. Marshal and UnMarshal pass them in that order as UInt16, UInt32, UInt16 and UInt32, and
 * Clone copies the row by round-tripping it through a new stream.
 */
using System;
using OBBENOR;

public class DayReceiveConf : CData
{
    /// 领取的天数
    public UInt16 m_wDay;
    /// 奖励的礼包
    public UInt32 m_dwItemID;
    /// 可开礼包数
    public UInt16 m_wItemCount;
    /// 可领元宝
    public UInt32 m_dwYuanbao;


    public DayReceiveConf()
    {
        // Zero in every field is also the state after Clear, so a cleared row names no day, item
        // or amount.
        m_wDay = 0;
        m_dwItemID = 0;
        m_wItemCount = 0;
        m_dwYuanbao = 0;
    }

    public override void Clear()
    {
        m_wDay = 0;
        m_dwItemID = 0;
        m_wItemCount = 0;
        m_dwYuanbao = 0;
        return;
    }

    public override CData CreateData()
    {
        return new DayReceiveConf();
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
        // The field widths differ, so changing a type here changes the encoded layout and must be
        // matched in UnMarshal.
        os.Marshal( m_wDay );                     // 领取的天数
        os.Marshal( m_dwItemID );                 // 奖励的礼包
        os.Marshal( m_wItemCount );               // 可开礼包数
        os.Marshal( m_dwYuanbao );                // 可领元宝
        return os;
    }


    public override IOctetsStream UnMarshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        os.UnMarshal( ref m_wDay );               // 领取的天数
        os.UnMarshal( ref m_dwItemID );           // 奖励的礼包
        os.UnMarshal( ref m_wItemCount );         // 可开礼包数
        os.UnMarshal( ref m_dwYuanbao );          // 可领元宝
        return os;
    }


}
