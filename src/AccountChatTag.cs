/*
 * Holds a uint last-read value for one account for each chat channel. It copies or serializes that
 * map through the CData stream interface, and Clone round-trips the object through a fresh
 * COctetsStream into a new instance from CreateData.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

///////////////////////////////////////////////////////////
//AccountChatTag - 聊天服玩家聊天记录
//
public class AccountChatTag : CData
{
    public AccountChatTag()
    {
        // The field initializer builds the dictionary before this body runs, so Clear empties a
        // map that already exists.
        Clear();
    }

    public override void Clear()
    {
        m_oLastReadTime.Clear();
    }

    
    public override CData CreateData()
    {
        return new AccountChatTag();
    }
    public override CData Clone()
    {
        COctetsStream tmpStream = new COctetsStream();
        CData pData = CreateData();
        tmpStream.Marshal(this);
        tmpStream.UnMarshal(pData);

        return pData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream Stream = (COctetsStream)os;
        Stream.Marshal(m_oLastReadTime);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream Stream = (COctetsStream)os;
        Stream.UnMarshal(m_oLastReadTime);
        return os;
    }
    
    public SortedDictionary<EChatChannel, UInt32>    m_oLastReadTime   = new SortedDictionary<EChatChannel,UInt32>() ;//上次读取时间，如果表中没有找到，意味着玩家从来没有读取过该频道的内容
}
