/*
 * One double-drop control entry: an ID, an item type, and three Date values for begin, end and
 * show. Marshal writes the ID, then the enum and each Date through the COctetsStream overloads.
 * UnMarshal reads them back in that order into the existing Date objects, and Clone copies the
 * entry through a new stream.
 */
using System;
using OBBENOR;

public class DoubleDropConf : CData
{
    /// 对应的控制条目
    public UInt16 m_wID;
    /// 道具类型
    public EItemType m_eItemType;
    /// 开始时间
    public Date m_oBeginDate;
    /// 结束时间
    public Date m_oEndDate;
    /// 显示时间
    public Date m_oShowDate;


    public DoubleDropConf()
    {
        m_wID = 0;
        m_eItemType = EItemType.ITEMTYPE_NONE;
        // Each Date is its own instance, so the three never share state.
        m_oBeginDate = new Date();
        m_oEndDate = new Date();
        m_oShowDate = new Date();
    }

    public override void Clear()
    {
        m_wID = 0;
        m_eItemType = EItemType.ITEMTYPE_NONE;
        // Resets each Date in place through Date.Clear, keeping the same objects.
        m_oBeginDate.Clear();
        m_oEndDate.Clear();
        m_oShowDate.Clear();
        return;
    }

    public override CData CreateData()
    {
        return new DoubleDropConf();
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
        os.Marshal( m_wID );                      // 对应的控制条目
        oStream.Marshal( m_eItemType );           // 道具类型
        oStream.Marshal( m_oBeginDate );          // 开始时间
        oStream.Marshal( m_oEndDate );            // 结束时间
        oStream.Marshal( m_oShowDate );           // 显示时间
        return os;
    }


    public override IOctetsStream UnMarshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        os.UnMarshal( ref m_wID );                // 对应的控制条目
        oStream.UnMarshal( ref m_eItemType );     // 道具类型
        // The Date objects are filled in place, so they must not be null here; the constructor
        // guarantees that.
        oStream.UnMarshal( m_oBeginDate );        // 开始时间
        oStream.UnMarshal( m_oEndDate );          // 结束时间
        oStream.UnMarshal( m_oShowDate );         // 显示时间
        return os;
    }


}
