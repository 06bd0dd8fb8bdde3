/*
 * Three chat protocol messages. PtcC2MReq_Chat (type 183) holds a channel, text, voice bytes with
 * a length and a target ID. PtcM2CNtf_Chat (type 184) holds one full chat line with sender and
 * target details, and PtcM2CNtf_ChatList (type 186) holds a channel and a list of ChatMessageData.
 * Each writes its fields to a COctetsStream in a fixed order that UnMarshal reads back
 * identically, and Clone copies through that pair. Only the two notifications define Process,
 * which casts the callback to GameCore.CCore and calls one of two ProcessChat overloads.
 */
using OBBENOR;
using System.Collections.Generic;

public class PtcC2MReq_Chat : CProtocol
{
	public const uint PROTOCOL_TYPE = 183;

	public EChatChannel m_eChannel;		// 喊话类型
    public string m_strText;
    public List<byte> m_oVoice = new List<byte>();
    /// <summary>
    /// Set to 0 by its initializer rather than in the constructor; Clear resets it along with the
    /// voice list.
    /// </summary>
    public uint m_dwVoiceLength = 0;
    public ulong m_qwTargetID;

    public PtcC2MReq_Chat()
        : base(PROTOCOL_TYPE)
    {
        m_eChannel = EChatChannel.CC_WORLD;
        m_strText = string.Empty;
        m_qwTargetID = 0;
    }

    public override void Clear()
    {
        m_eChannel = EChatChannel.CC_WORLD;
        m_strText = string.Empty;
        m_oVoice.Clear();
        m_dwVoiceLength = 0;
        m_qwTargetID = 0;
    }

    public override CData CreateData()
    {
        return new PtcC2MReq_Chat();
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
        oos.Marshal(m_eChannel);
        oos.Marshal(m_strText);
        // Layout is channel, text, voice list, voice length, target ID; UnMarshal reads the same
        // five items in this order.
        oos.Marshal( m_oVoice );
        oos.Marshal( m_dwVoiceLength );
        oos.Marshal( m_qwTargetID );

        return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
        oos.UnMarshal(ref m_eChannel);
        oos.UnMarshal(ref m_strText);
        // Passed without ref, so the decoded bytes land in the list this object already owns.
        oos.UnMarshal( m_oVoice );
		oos.UnMarshal( ref m_dwVoiceLength );
        oos.UnMarshal( ref m_qwTargetID );

        return os;
    }    
}

/// <summary>
/// Same fields and wire order as PtcR2CNtf_Chat under a different protocol type, so the payload
/// bytes of the two decode alike.
/// </summary>
public class PtcM2CNtf_Chat : CProtocol
{
    public const uint PROTOCOL_TYPE = 184;

	public EChatChannel m_eChannel;				// 喊话类型
    public ulong m_qwSourceID;				// 目标的AccountKey
    public string m_strSourceName;			// 主人公名
    public ushort m_wSourceLevel;				// 主人公等级
    public byte m_btSourceVipLevel;
    public uint m_dwSourceIconID;				// 主人公头像
    public ulong m_qwTargetID;				// 如果是私聊话，对方AccountKey。否则是无效的值
    public string m_strTargetName;			// 对方的名称
    public uint m_dwTargetIconID;				// 对方的图片ID
    public bool m_bTargetOffline;			// 对方是否掉线
    public string m_strText;	            	// 文字
    public List<byte> m_oVoice = new List<byte>();				// 语音
    public uint m_dwVoiceLength;				// 语音长度
    public uint m_dwTime;				// 时间

	public PtcM2CNtf_Chat( ) 
        : base( PROTOCOL_TYPE )
    {
        m_eChannel = EChatChannel.CC_WORLD;
        m_qwSourceID = 0;
        m_strSourceName = string.Empty;
        m_wSourceLevel = 0;
        m_btSourceVipLevel = 0;
        m_dwSourceIconID = 0;
        m_qwTargetID = 0;
        m_strTargetName = string.Empty;
        m_dwTargetIconID = 0;
        m_bTargetOffline = false;
        m_strText = string.Empty;
        m_dwVoiceLength = 0;
        m_dwTime = 0;
    }

	public override void Clear()
    {
        m_eChannel = EChatChannel.CC_WORLD;
        m_qwSourceID=0;
        m_strSourceName=string.Empty;
        m_wSourceLevel = 0;
        m_btSourceVipLevel = 0;
        m_dwSourceIconID=0;
        m_qwTargetID=0;
        m_strTargetName=string.Empty;        
        m_dwTargetIconID = 0;
		m_bTargetOffline = false;
        m_strText = string.Empty;
        m_oVoice.Clear();
        m_dwVoiceLength=0;
        m_dwTime = 0;
    }

    public override CData CreateData()
    {
        return new PtcM2CNtf_Chat();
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

		oos.Marshal( m_eChannel );
        oos.Marshal(m_qwSourceID);
        oos.Marshal(m_strSourceName);
        oos.Marshal(m_wSourceLevel);
        oos.Marshal( m_btSourceVipLevel );
        oos.Marshal(m_dwSourceIconID);          
        oos.Marshal(m_qwTargetID);
        oos.Marshal(m_strTargetName);
        oos.Marshal(m_dwTargetIconID);
        oos.Marshal(m_bTargetOffline);
        oos.Marshal(m_strText);
        oos.Marshal( m_oVoice );
        oos.Marshal( m_dwVoiceLength );
        oos.Marshal(m_dwTime);
        return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;

		oos.UnMarshal( ref m_eChannel );
        oos.UnMarshal(ref m_qwSourceID);
        oos.UnMarshal(ref m_strSourceName);
        oos.UnMarshal(ref m_wSourceLevel);
        oos.UnMarshal(ref m_btSourceVipLevel);
        oos.UnMarshal(ref m_dwSourceIconID);
        oos.UnMarshal(ref m_qwTargetID);
        oos.UnMarshal(ref m_strTargetName);
        oos.UnMarshal(ref m_dwTargetIconID);
        oos.UnMarshal(ref m_bTargetOffline);
        oos.UnMarshal(ref m_strText);
        oos.UnMarshal( m_oVoice );
		oos.UnMarshal( ref m_dwVoiceLength );
        oos.UnMarshal(ref m_dwTime);

        return os;
	}	

	public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
		// Logs the text before dispatch, then hands every field to ProcessChat; the cast requires
		// the callback to be a GameCore.CCore and otherwise throws InvalidCastException.
		CLogProcessor.Instance().LOG_INF("PtcM2CNtf_Chat, Text:{0}", m_strText);
		((GameCore.CCore)pNetworkCallBack).ProcessChat( m_eChannel, m_qwSourceID, m_strSourceName, m_wSourceLevel, m_dwSourceIconID, m_strText, m_btSourceVipLevel, m_oVoice, m_dwVoiceLength, m_dwTime, m_bTargetOffline, m_qwTargetID, m_strTargetName, m_dwTargetIconID);
		return;
	}
};

public class PtcM2CNtf_ChatList : CProtocol
{
	public const uint PROTOCOL_TYPE = 186;

	public EChatChannel m_eChannel;
    /// <summary>
    /// Created once and emptied by Clear; UnMarshal fills this same list object, since it is passed
    /// without ref.
    /// </summary>
    public List<ChatMessageData> m_oList = new List<ChatMessageData>();

	public PtcM2CNtf_ChatList()
        : base(PROTOCOL_TYPE)
    {
        m_eChannel = EChatChannel.CC_WORLD;
    }

    public override void Clear()
    {
		m_eChannel = EChatChannel.CC_WORLD;
        m_oList.Clear();
    }

    public override CData CreateData()
    {
		return new PtcM2CNtf_ChatList();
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
		oos.Marshal( m_eChannel );
		// The whole list goes on the wire as one item after the channel, and UnMarshal reads it
		// back in that position.
		oos.Marshal( m_oList );
				

        return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
		COctetsStream oos = os as COctetsStream;
		oos.UnMarshal( ref m_eChannel );
		oos.UnMarshal( m_oList );

        return os;
    }

    /// <summary>
    /// Passes the channel and the decoded list to the two-argument ProcessChat overload.
    /// </summary>
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
		((GameCore.CCore)pNetworkCallBack).ProcessChat( m_eChannel, m_oList );
    }
}
