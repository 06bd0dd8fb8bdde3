/*
 * Request argument naming which reward entry to take, as one ushort position serialized on its
 * own.
 */
using OBBENOR;

//领取奖励请求
public class TakeGuildBossRewardArg : CData
{
    public TakeGuildBossRewardArg()
    {
        Clear();
    }

    public override void Clear()
    {
        m_wPosition          = 0;
    }

    
    public override CData CreateData()
    {
        return new TakeGuildBossRewardArg();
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
        os.Marshal(m_wPosition);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream Stream = (COctetsStream)os;
        os.UnMarshal(ref m_wPosition);
        return os;
    }
    
    /// <summary>
    /// As a ushort, the position ranges from 0 to 65535; Clear sets it back to 0.
    /// </summary>
    public ushort m_wPosition       ;//需要奖励的条目
}
