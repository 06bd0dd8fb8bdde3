/*
 * Pairs a VIP level with a chat cooldown in seconds, serialized as a byte followed by a uint.
 */
using OBBENOR;

public class ChatCDCfg : CData
{

    public ChatCDCfg()
    {
        Clear();
    }

    public override void Clear()
    {
        m_btVipLevel = 0 ;
        m_dwChatCD   = 0 ;
    }


    public override CData CreateData()
    {
        return new ChatCDCfg();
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
        os.Marshal(m_btVipLevel);
        os.Marshal(m_dwChatCD);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream Stream = (COctetsStream)os;
        os.UnMarshal(ref m_btVipLevel);
        os.UnMarshal(ref m_dwChatCD);
        return os;
    }

    /// <summary>
    /// Because the level is a byte it ranges from 0 to 255, while the uint cooldown beside it can
    /// hold up to 4294967295 seconds.
    /// </summary>
    public byte m_btVipLevel = 0;//Vip等级
    public uint m_dwChatCD = 0;//聊天CD,单位为秒
}
