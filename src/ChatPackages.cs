/*
 * Defines chat and talk-ban payloads that copy themselves to and from a COctetsStream field by
 * field, plus two protocol messages whose Process hands decoded data to GameCore.CCore. Each class
 * pairs a Marshal and an UnMarshal that must touch the same fields in the same order and with the
 * same types. UnMarshal reads the items back in sequence, so a mismatch makes every later field
 * come from the wrong bytes. Clone reuses that pair: it writes the object into a fresh stream and
 * reads it back into a new instance from CreateData. Constructors and Clear set identical
 * defaults, so a reused instance matches a new one.
 */
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// One chat entry as carried inside PtcM2CNtf_ChatList: sender ID, name, level, VIP level and icon,
/// a target ID, name and icon, then the text and a time value, ten items on the wire in declaration
/// order.
/// </summary>
public class ChatMessageData : CData
{
	/// <summary>
	/// Sender's 64-bit account ID, the first item Marshal writes and UnMarshal reads.
	/// </summary>
	public ulong    m_qwSourceID;				// 目标的AccountKey
	public string   m_strSourceName;			// 主人公名
	public ushort   m_wSourceLevel;				// 主人公等级
    public byte     m_btSourceVipLevel;
	public uint     m_dwSourceIconID;			// 主人公头像
	public ulong    m_qwTargetID;				// 目标的AccountKey
	public string   m_strTargetName;			// 目标的名称
	public uint     m_dwTargetIconID;			// 目标的图片ID
	public string   m_strText;					// 文字
	public uint     m_dwTime;

    public ChatMessageData()
    {
        m_qwSourceID = 0;				// 目标的AccountKey
        m_strSourceName = string.Empty;			// 主人公名
        m_wSourceLevel = 0;				// 主人公等级
        m_btSourceVipLevel = 0;
        m_dwSourceIconID = 0;			// 主人公头像
        m_qwTargetID = 0;				// 目标的AccountKey
        m_strTargetName = string.Empty;			// 目标的名称
        m_dwTargetIconID = 0;			// 目标的图片ID
        m_strText = string.Empty;					// 文字
        m_dwTime = 0;

    }

    /// <summary>
    /// Restores exactly the constructor's defaults, so a reused instance keeps none of the previous
    /// message's names or text; keep this in step with the constructor when adding a field.
    /// </summary>
    public override void Clear()
    {
        m_qwSourceID = 0;				// 目标的AccountKey
        m_strSourceName = string.Empty;			// 主人公名
        m_wSourceLevel = 0;				// 主人公等级
        m_btSourceVipLevel = 0;
        m_dwSourceIconID = 0;			// 主人公头像
        m_qwTargetID = 0;				// 目标的AccountKey
        m_strTargetName = string.Empty;			// 目标的名称
        m_dwTargetIconID = 0;			// 目标的图片ID
        m_strText = string.Empty;					// 文字
        m_dwTime = 0;
    }

    public override CData CreateData()
    {
        return new ChatMessageData();
    }

    /// <summary>
    /// Copies by serializing: writes this into a new stream, then reads the same bytes back into a
    /// blank instance from CreateData. A field added to the class but not to Marshal and UnMarshal
    /// comes back in the copy with its default value.
    /// </summary>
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
        // The as-cast yields null for any stream that is not a COctetsStream, and the next call
        // then throws NullReferenceException, so callers must pass a COctetsStream.
        COctetsStream oos = os as COctetsStream;
		// This sequence is the wire layout: source ID, name, level, VIP level, icon, then target
		// ID, name, icon, then text and time; UnMarshal must follow it item for item.
		oos.Marshal(m_qwSourceID);
		oos.Marshal(m_strSourceName);				// 主人公名
		oos.Marshal(m_wSourceLevel);				// 主人公等级
        oos.Marshal(m_btSourceVipLevel);
        oos.Marshal(m_dwSourceIconID);			// 主人公头像
        oos.Marshal(m_qwTargetID);				// 目标的AccountKey
        oos.Marshal(m_strTargetName);			// 目标的名称
        oos.Marshal(m_dwTargetIconID);			// 目标的图片ID
        oos.Marshal(m_strText);					// 文字
        oos.Marshal(m_dwTime);				// 时间

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
		// Reads the fields back in exactly the order Marshal wrote them, overwriting each field of
		// this instance in place through ref.
		oos.UnMarshal(ref m_qwSourceID);
		oos.UnMarshal(ref m_strSourceName);				// 主人公名
		oos.UnMarshal(ref m_wSourceLevel);				// 主人公等级
        oos.UnMarshal(ref m_btSourceVipLevel);
        oos.UnMarshal(ref m_dwSourceIconID);			// 主人公头像
        oos.UnMarshal(ref m_qwTargetID);				// 目标的AccountKey
        oos.UnMarshal(ref m_strTargetName);			// 目标的名称
        oos.UnMarshal(ref m_dwTargetIconID);			// 目标的图片ID
        oos.UnMarshal(ref m_strText);					// 文字
        oos.UnMarshal(ref m_dwTime);				// 时间

        return os;
    }
}

/// <summary>
/// A slimmer chat record holding only sender ID, name, level, icon, text and time. It has no VIP
/// level or target fields, so its six-item layout differs from ChatMessageData's ten and the two
/// types cannot read each other's bytes.
/// </summary>
public class ChatMessageDBNode : CData
{
    public ulong    m_qwSourceID;				// 目标的AccountKey
    public string   m_strSourceName;			// 主人公名
    public ushort   m_wSourceLevel;				// 主人公等级				
    public uint     m_dwSourceIconID;			// 主人公头像					
    public string   m_strText;					// 文字
    public uint     m_dwTime;

    public ChatMessageDBNode()
    {
        m_qwSourceID = 0;				// 目标的AccountKey
        m_strSourceName = string.Empty;			// 主人公名
        m_wSourceLevel = 0;				// 主人公等级		
        m_dwSourceIconID = 0;			// 主人公头像	
        m_strText = string.Empty;					// 文字
        m_dwTime = 0;

    }

    public override void Clear()
    {
        m_qwSourceID = 0;				// 目标的AccountKey
        m_strSourceName = string.Empty;			// 主人公名
        m_wSourceLevel = 0;				// 主人公等级				
        m_dwSourceIconID = 0;			// 主人公头像			
        m_strText = string.Empty;					// 文字
        m_dwTime = 0;
    }

    public override CData CreateData()
    {
        return new ChatMessageDBNode();
    }

    /// <summary>
    /// Same stream round trip as ChatMessageData.Clone, so the copy has only the six marshaled
    /// fields.
    /// </summary>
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
		// Same sender-first order as ChatMessageData but without the VIP byte, so the icon follows
		// the level directly.
		oos.Marshal(m_qwSourceID);
		oos.Marshal(m_strSourceName);				// 主人公名
		oos.Marshal(m_wSourceLevel);				// 主人公等级	
		oos.Marshal(m_dwSourceIconID);			// 主人公头像							
        oos.Marshal(m_strText);					// 文字
        oos.Marshal(m_dwTime);				// 时间

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
		// Must stay the exact mirror of Marshal above: ID, name, level, icon, text, time.
		oos.UnMarshal(ref m_qwSourceID);
		oos.UnMarshal(ref m_strSourceName);				// 主人公名
		oos.UnMarshal(ref m_wSourceLevel);				// 主人公等级	
		oos.UnMarshal(ref m_dwSourceIconID);			// 主人公头像			
        oos.UnMarshal(ref m_strText);					// 文字
        oos.UnMarshal(ref m_dwTime);				// 时间

        return os;
    }
}

/// <summary>
/// Payload naming one object by a 64-bit ID; it marshals as that single value, which is 0 after
/// construction or Clear.
/// </summary>
public class ForbidTalkArg : CData
{
    public ulong m_qwObjectID;

    public ForbidTalkArg()
    {
        m_qwObjectID = 0;
    }

    public override void Clear()
    {
        m_qwObjectID = 0;
    }

    public override CData CreateData()
    {
        return new ForbidTalkArg();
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
        oos.Marshal(m_qwObjectID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
        oos.UnMarshal(ref m_qwObjectID);
        return os;
    }
}

/// <summary>
/// Result of a talk-ban action: a return code, the affected object's name and two byte counters, so
/// each count stays within 0 to 255.
/// </summary>
public class ForbidTalkRes : CData
{
    public ECliRetCode m_eResult;
    public string m_strObjectName;
    public byte m_btLeftForbidTalkCount;
    public byte m_btTotalForbidTalkCount;

    public ForbidTalkRes()
    {
		// Defaults to ECRC_SUCCESS, so a new or cleared instance reports success until a value is
		// assigned or read in.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_strObjectName = string.Empty;
        m_btLeftForbidTalkCount = 0;
        m_btTotalForbidTalkCount = 0;
    }

    public override void Clear()
    {
		m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_strObjectName = string.Empty;
        m_btLeftForbidTalkCount = 0;
        m_btTotalForbidTalkCount = 0;
    }

    public override CData CreateData()
    {
        return new ForbidTalkRes();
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
		// The enum result goes first, then the name and the two counters; UnMarshal reads them
		// back in this same order.
		oos.Marshal(m_eResult);
        oos.Marshal(m_strObjectName);
        oos.Marshal(m_btLeftForbidTalkCount);
        oos.Marshal(m_btTotalForbidTalkCount);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
		oos.UnMarshal(ref m_eResult);
        oos.UnMarshal(ref m_strObjectName);
        oos.UnMarshal(ref m_btLeftForbidTalkCount);
        oos.UnMarshal(ref m_btTotalForbidTalkCount);
        return os;
    }
}
/// <summary>
/// Pairs a VIP level with a ban count, both bytes, marshaled as two consecutive single values with
/// the level first.
/// </summary>
public class ForbidTalkCfg : CData
{
    public byte m_btVipLevel;
    public byte m_btForbidCount;

    public ForbidTalkCfg()
    {
        m_btVipLevel = 0;
        m_btForbidCount = 0;
    }

    public override void Clear()
    {
        m_btVipLevel = 0;
        m_btForbidCount = 0;
    }

    public override CData CreateData()
    {
        return new ForbidTalkCfg();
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
        oos.Marshal(m_btVipLevel);
        oos.Marshal(m_btForbidCount);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
        oos.UnMarshal(ref m_btVipLevel);
        oos.UnMarshal(ref m_btForbidCount);
        return os;
    }
}

/// <summary>
/// Protocol message whose type 900 is handed to the CProtocol base; it carries a result code, a
/// 32-bit time value, a name and a VIP level byte.
/// </summary>
public class PtcM2CNtf_ForbidTalkByPlayer : CProtocol
{
    public const uint PROTOCOL_TYPE = 900;

    public ECliRetCode m_eResult;
    public uint m_dwForbidTime;
    public string m_strForbidByAccountName;
    public byte m_btForbidByVipLevel;

    public PtcM2CNtf_ForbidTalkByPlayer()
        : base(PROTOCOL_TYPE)
    {
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwForbidTime = 0;
        m_strForbidByAccountName = string.Empty;
        m_btForbidByVipLevel = 0;
    }

    public override void Clear()
    {
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwForbidTime = 0;
        m_strForbidByAccountName = string.Empty;
        m_btForbidByVipLevel = 0;
    }

	/// <summary>
	/// Answers true to the base class's caching query for this message type.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}

    public override CData CreateData()
    {
        return new PtcM2CNtf_ForbidTalkByPlayer();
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
		// Layout is result, time, name, VIP level; UnMarshal mirrors this sequence.
		oos.Marshal(m_eResult);
		oos.Marshal(m_dwForbidTime);
        oos.Marshal(m_strForbidByAccountName);
        oos.Marshal(m_btForbidByVipLevel);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oos = os as COctetsStream;
		oos.UnMarshal(ref m_eResult);
		oos.UnMarshal(ref m_dwForbidTime);
        oos.UnMarshal(ref m_strForbidByAccountName);
        oos.UnMarshal(ref m_btForbidByVipLevel);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        GameCore.CCore oNetworkMgr = (GameCore.CCore)pNetworkCallBack;
    }
}

/// <summary>
/// Summary of one account: ID, two zone IDs, three strings, head image ID, sex, level and VIP
/// level, serialized as ten items in declaration order.
/// </summary>
public class AccountBriefInfo : CData
{
	public ulong m_qwAccountID;
	public ushort m_wSrcZoneID;
	public ushort m_wBirthZoneID;
	public string m_strUserIdentity;
	public string m_strActivateCode;
	public string m_strAccountName;
	public uint m_dwHeadImageID;
	public ESex m_eSex;
	public ushort m_wLevel;
    public byte m_btVipLevel;
	public AccountBriefInfo()
	{
		m_qwAccountID = 0;
		m_wSrcZoneID = 0;
		m_wBirthZoneID = 0;
		m_strUserIdentity = string.Empty;
		m_strActivateCode = string.Empty;
		m_strAccountName = string.Empty;
		m_dwHeadImageID = 0;
		// Sex starts at ESEX_INVALIDE rather than a real value, so a record that was never filled
		// can be told apart.
		m_eSex = ESex.ESEX_INVALIDE;
		m_wLevel = 0;
        m_btVipLevel = 0;
	}

	public override void Clear()
	{
		m_qwAccountID = 0;
		m_wSrcZoneID = 0;
		m_wBirthZoneID = 0;
		m_strUserIdentity = string.Empty;
		m_strActivateCode = string.Empty;
		m_strAccountName = string.Empty;
		m_dwHeadImageID = 0;
		m_eSex = ESex.ESEX_INVALIDE;
		m_wLevel = 0;
        m_btVipLevel = 0;
	}
	/// <summary>
	/// 快速构造一个对象
	/// </summary>
	public override CData CreateData()
	{
		return new AccountBriefInfo();
	}

	/// <summary>
	/// 从自己复制出一个同样的对象
	/// </summary>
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
		oos.Marshal(m_qwAccountID);
		oos.Marshal(m_wSrcZoneID);
		oos.Marshal(m_wBirthZoneID);
		oos.Marshal(m_strUserIdentity);
		oos.Marshal(m_strActivateCode);
		oos.Marshal(m_strAccountName);
		oos.Marshal(m_dwHeadImageID);
		// The sex enum sits between the head image ID and the level; UnMarshal reads it back at
		// the same position.
		oos.Marshal(m_eSex);
		oos.Marshal(m_wLevel);
        oos.Marshal( m_btVipLevel );
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = os as COctetsStream;
		oos.UnMarshal(ref m_qwAccountID);
		oos.UnMarshal(ref m_wSrcZoneID);
		oos.UnMarshal(ref m_wBirthZoneID);
		oos.UnMarshal(ref m_strUserIdentity);
		oos.UnMarshal(ref m_strActivateCode);
		oos.UnMarshal(ref m_strAccountName);
		oos.UnMarshal(ref m_dwHeadImageID);
		oos.UnMarshal(ref m_eSex);
		oos.UnMarshal(ref m_wLevel);
        oos.UnMarshal( ref m_btVipLevel );
		return os;
	}
};


/// <summary>
/// Chat notification with protocol type 798. Its fields and wire layout match PtcM2CNtf_Chat item
/// for item, including voice bytes plus a separate voice length, and Process forwards them to
/// CCore.ProcessChat the same way.
/// </summary>
public class PtcR2CNtf_Chat : CProtocol
{
    public const uint PROTOCOL_TYPE = 798;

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
    /// <summary>
    /// Created once by the field initializer and never reassigned; the constructor leaves it empty
    /// and Clear empties it, so one list object lives as long as the message.
    /// </summary>
    public List<byte> m_oVoice = new List<byte>();				// 语音
    public uint m_dwVoiceLength;				// 语音长度
    public uint m_dwTime;				// 时间

	public PtcR2CNtf_Chat( ) 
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
        // Emptied in place rather than replaced, keeping the same list object that UnMarshal
        // fills.
        m_oVoice.Clear();
        m_dwVoiceLength=0;
        m_dwTime = 0;
	}

    public override CData CreateData()
    {
        return new PtcR2CNtf_Chat();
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
        // The voice bytes are written before their length, and m_dwVoiceLength travels as its own
        // value; this code does not compare it with the list's count.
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
        // Passed without ref, so the stream can only change the contents of the existing list
        // object, not replace it; this is why the field is never reassigned.
        oos.UnMarshal( m_oVoice );
		oos.UnMarshal( ref m_dwVoiceLength );
        oos.UnMarshal(ref m_dwTime);

        return os;
    }

	public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
        GameCore.CCore oNetworkMgr = (GameCore.CCore)pNetworkCallBack;
		// The argument order differs from the wire order: the VIP level comes after the text,
		// followed by voice, length, time, the offline flag, then target ID, name and icon. When
		// editing, match ProcessChat's parameter list rather than the field list.
		oNetworkMgr.ProcessChat( m_eChannel, m_qwSourceID, m_strSourceName, m_wSourceLevel, m_dwSourceIconID, m_strText, m_btSourceVipLevel, m_oVoice, m_dwVoiceLength,  m_dwTime, m_bTargetOffline, m_qwTargetID, m_strTargetName, m_dwTargetIconID);
    }
};
