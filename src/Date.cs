/*
 * A date held as three UInt16 fields, year, month and day, that Marshal writes and UnMarshal reads
 * in that order. DoubleDropConf embeds it and marshals it as a nested value.
 */
using System;
using OBBENOR;

public class Date : CData
{
    /// 年,1900开始算起
    public UInt16 m_wYear;
    /// 月
    public UInt16 m_wMonth;
    /// 号
    public UInt16 m_wDay;


    public Date()
    {
        // All three start at zero; nothing here keeps month or day within a calendar range, since
        // each is a plain UInt16.
        m_wYear = 0;
        m_wMonth = 0;
        m_wDay = 0;
    }

    public override void Clear()
    {
        m_wYear = 0;
        m_wMonth = 0;
        m_wDay = 0;
        return;
    }

    public override CData CreateData()
    {
        return new Date();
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
        os.Marshal( m_wYear );                    // 年,1900开始算起
        os.Marshal( m_wMonth );                   // 月
        os.Marshal( m_wDay );                     // 号
        return os;
    }


    public override IOctetsStream UnMarshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        os.UnMarshal( ref m_wYear );              // 年,1900开始算起
        os.UnMarshal( ref m_wMonth );             // 月
        os.UnMarshal( ref m_wDay );               // 号
        return os;
    }


}
