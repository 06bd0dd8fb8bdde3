/*
 * Holds an account's guild-side values (a list of bool flags and two unsigned counters) and
 * converts them to and from a byte stream. Clone copies the object by marshalling it into a fresh
 * COctetsStream and unmarshalling into a new instance, so only the fields that Marshal writes
 * survive the copy.
 */
using System;
using OBBENOR;
using System.Collections.Generic;

public class AccountGuildData : CData
{
    public List<bool> m_oSpecialShopItemRecord = new List<bool>();//商人购买物品记录
    public  UInt32  m_dwContributionValue = 0;//当前贡献度
    public  UInt32  m_dwContributionValueCost = 0;//累计消费量

    public AccountGuildData()
    {
        m_oSpecialShopItemRecord = new List<bool>();
        m_dwContributionValue = 0;
        m_dwContributionValueCost = 0;
    }

    public override void Clear()
    {
        // Empties the list in place, so any other holder of the same list reference also sees it
        // empty.
        m_oSpecialShopItemRecord.Clear();
        m_dwContributionValue = 0;
        m_dwContributionValueCost = 0;
    }
    
    public override CData CreateData()
    {
        return new AccountGuildData();
    }
    
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData roData = CreateData();
        os.Marshal(this);
        os.UnMarshal(roData);
        
        return roData;
    }

    /// <summary>
    /// UnMarshal must read these three values in this same order, because the stream is consumed in
    /// sequence.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(m_oSpecialShopItemRecord);
        os.Marshal(m_dwContributionValue);
        os.Marshal(m_dwContributionValueCost);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(m_oSpecialShopItemRecord);
        os.UnMarshal(ref m_dwContributionValue);
        os.UnMarshal(ref m_dwContributionValueCost);
        return os;
    }
    
}
