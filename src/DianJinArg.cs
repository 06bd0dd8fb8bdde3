/*
 * Carries a single UInt32 count for a DianJin request, written and read as one value and copied by
 * Clone through a new stream.
 */
using System;
using OBBENOR;

public class DianJinArg : CData
{
    /// 点（1、5、10）
    public UInt32 m_dwCount;


    public DianJinArg()
    {
        // Nothing here limits the value to the 1, 5 or 10 named in the field comment; any UInt32
        // is encoded as given.
        m_dwCount = 0;
    }

    public override void Clear()
    {
        m_dwCount = 0;
        return;
    }

    public override CData CreateData()
    {
        return new DianJinArg();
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
        os.Marshal( m_dwCount );                  // 点（1、5、10）
        return os;
    }


    public override IOctetsStream UnMarshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        os.UnMarshal( ref m_dwCount );            // 点（1、5、10）
        return os;
    }


}
