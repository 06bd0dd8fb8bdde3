/*
 * Carries one voice-block request with the same layout as the channel-block argument: a chat
 * channel then a block flag, which default to the world channel and false.
 */
using OBBENOR;

//屏蔽语言请求参数
public class BlockVoiceArg : CData
{
    public BlockVoiceArg()
    {
        Clear();
    }

    public override void Clear()
    {
        m_eChannel = EChatChannel.CC_WORLD;
        m_bBlock   = false;
    }

    
    public override CData CreateData()
    {
        return new BlockVoiceArg();
    }
    public override CData Clone()
    {
        COctetsStream tmpStream = new COctetsStream();
        CData pData = CreateData();
        tmpStream.Marshal(this);
        // Clone writes this object into a scratch stream and reads it into a blank instance, so
        // the copy holds exactly what Marshal and UnMarshal cover.
        tmpStream.UnMarshal(pData);

        return pData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream Stream = (COctetsStream)os;
        Stream.Marshal(m_eChannel);
        os.Marshal(m_bBlock);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream Stream = (COctetsStream)os;
        Stream.UnMarshal(ref m_eChannel);
        os.UnMarshal(ref m_bBlock);
        return os;
    }
    
    public EChatChannel    m_eChannel         = EChatChannel.CC_WORLD   ;//频道
    public bool            m_bBlock           = false                  ;//true-屏蔽 false-不屏蔽
}
