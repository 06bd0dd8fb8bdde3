/*
 * A general argument with one UInt64 slot and one string slot, marshalled in that order. The
 * string is written through the COctetsStream overload and read back through the interface call,
 * and Clone round-trips both into a fresh instance.
 */
using System;
using OBBENOR;

public class DefineArg : CData
{
    /// 预留变量1
    public UInt64 m_qwVariable1;
    /// 预留变量2
    public string m_strVariable2;


    public DefineArg()
    {
        m_qwVariable1 = 0;
        // Starts and clears to an empty string rather than null.
        m_strVariable2 = string.Empty;
    }

    public override void Clear()
    {
        m_qwVariable1 = 0;
        m_strVariable2 = string.Empty;
        return;
    }

    public override CData CreateData()
    {
        return new DefineArg();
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
        // The cast throws InvalidCastException unless os is a COctetsStream.
        COctetsStream oStream = (COctetsStream)os;
        os.Marshal( m_qwVariable1 );              // 预留变量1
        oStream.Marshal( m_strVariable2 );        // 预留变量2
        return os;
    }


    public override IOctetsStream UnMarshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        os.UnMarshal( ref m_qwVariable1 );        // 预留变量1
        os.UnMarshal( ref m_strVariable2 );       // 预留变量2
        return os;
    }


}
