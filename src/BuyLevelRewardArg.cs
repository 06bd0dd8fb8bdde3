/*
 * Carries one level number for a level-reward purchase request. Marshal and UnMarshal move it as a
 * single UInt16, and Clone copies it by encoding into a new stream and decoding into a fresh
 * instance.
 */
using System;
using OBBENOR;

public class BuyLevelRewardArg : CData
{
    /// 想购买的等级
    public UInt16 m_wLevel;


    public BuyLevelRewardArg()
    {
        m_wLevel = 0;
    }

    public override void Clear()
    {
        m_wLevel = 0;
        return;
    }

    public override CData CreateData()
    {
        return new BuyLevelRewardArg();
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
        // The cast throws InvalidCastException if os is not a COctetsStream, even though only the
        // interface call is used.
        COctetsStream oStream = (COctetsStream)os;
        os.Marshal( m_wLevel );                   // 想购买的等级
        return os;
    }


    public override IOctetsStream UnMarshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        os.UnMarshal( ref m_wLevel );             // 想购买的等级
        return os;
    }


}
