/*
 * Message with protocol type 187 that carries only a chat channel, which defaults to CC_WORLD.
 * Marshal and UnMarshal move that single enum, Clone round-trips it through a fresh stream, and
 * IsCanCache answers true.
 */
using OBBENOR;

public class PtcC2MNtf_ChatMsgRead : CProtocol
{
	public const uint PROTOCOL_TYPE = 187;
    
	public EChatChannel m_eChannel;		// 喊话类型
    
    
    public PtcC2MNtf_ChatMsgRead( )
        : base(PROTOCOL_TYPE)
    {
		m_eChannel = EChatChannel.CC_WORLD;
    }

    public override void Clear()
    {
		m_eChannel = EChatChannel.CC_WORLD;
    }

	public override bool IsCanCache()
	{
		return true;
	}
    
    public override CData CreateData()
    {
        return new PtcC2MNtf_ChatMsgRead();
    }

    public override CData Clone()
    {
        COctetsStream oos = new COctetsStream();

		CData pItem = CreateData();
        oos.Marshal(this);

        oos.UnMarshal(pItem);
        return pItem;
    }

    /// <summary>
    /// Marshal, 根据框架的设计，包的打包过程从派生类开始
    /// 派生类会直接调用基类的相关过程
    /// 包的这个Marshal和UnMarshal的时候，也可以在内部处理加密和解密
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
		// The channel is the only item written, so UnMarshal reads exactly one item back.
		oos.Marshal(m_eChannel);
       
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
		oos.UnMarshal(ref m_eChannel);
       
        return os;
    }       

}
