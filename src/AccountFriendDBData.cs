/*
 * Holds three lists of 64-bit account IDs and converts them to and from a COctetsStream. Marshal
 * and UnMarshal handle the lists in the same order: main list, then appliers, then black list.
 * Clone depends on that order, because it writes this object into a new stream and reads it back
 * into a fresh instance.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

public class AccountFriendDBData : CData
{
    public List<UInt64> m_oList;
    public List<UInt64> m_oApplierList;
    public List<UInt64> m_oBlackList;

    public AccountFriendDBData()
	{
        m_oList = new List<UInt64>();
        m_oApplierList = new List<UInt64>();
        m_oBlackList = new List<UInt64>();
	}

    public override void Clear()
    {
        m_oList.Clear();
        m_oApplierList.Clear();
        m_oBlackList.Clear();
    }

    public override CData CreateData()
    {
        return new AccountFriendDBData();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cl = CreateData();

        os.Marshal(this);
        os.UnMarshal(cl);
        return cl;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.Marshal(m_oList);
        cos.Marshal(m_oApplierList);
        cos.Marshal(m_oBlackList);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        // Reads must follow Marshal's order exactly, or applier IDs would land in the main list.
        cos.UnMarshal(m_oList);
        cos.UnMarshal(m_oApplierList);
        cos.UnMarshal(m_oBlackList);
        return os;
    }
}
