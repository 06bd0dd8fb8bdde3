/*
 * Tracks one campaign mission's per-player status: an accomplished byte, a star grade, a day
 * stamp, today's attempt count and a sweep-reset count. Marshal and UnMarshal move these five
 * values in the same fixed order, and Clone copies by round-tripping them through a new stream.
 */
using System . IO ;
using System . Collections ;
using System . Collections . Generic ;
using System . Text ;
using OBBENOR ;

public class CampaignMissionStatus : CData
{
	/// <summary>
	/// <para>是否攻破过</para>
	/// <para>扫荡随着重置次数的增加减少星级最大值</para>
	/// </summary>
	public byte m_btAccomplished;

	/// <summary>
	/// <para>得分(星级)</para>
	/// </summary>
	public uint m_dwGrade;

	/// <summary>
	/// <para>战役日期 用于判定是否是今天，如果不是就要刷新！</para>
	/// </summary>
	public uint m_dwDayTime;

	/// <summary>
	/// <para>今天攻打这个关卡次数</para>
	/// </summary>
	public uint m_dwCountToday;

	/// <summary>
	/// <para>扫荡重置次数</para>
	/// </summary>
	public uint m_dwResetSaoDangCount;

	/// <summary>
	/// 构造函数
	/// </summary>
	public CampaignMissionStatus ()
	{
		// The constructor and Clear set the same zero values, so a new object and a cleared one
		// cannot be told apart.
		m_btAccomplished = 0 ;
		m_dwGrade = 0 ;
		m_dwDayTime = 0 ;
		m_dwCountToday = 0 ;
		m_dwResetSaoDangCount = 0 ;
	}

	/// <summary>
	/// 清除函数
	/// </summary>
	public override void Clear ()
	{
		m_btAccomplished = 0 ;
		m_dwGrade = 0 ;
		m_dwDayTime = 0 ;
		m_dwCountToday = 0 ;
		m_dwResetSaoDangCount = 0 ;
	}

	/// <summary>
	/// 创建函数
	/// </summary>
	public override CData CreateData ()
	{
		return new CampaignMissionStatus ( ) ;
	}

	/// <summary>
	/// 克隆函数
	/// </summary>
	public override CData Clone ()
	{
		// The clone gets only what Marshal writes: it is written into a fresh stream and read back
		// into a new instance from CreateData.
		COctetsStream temp = new COctetsStream ( );
		CData clone = CreateData ( );
		temp.Marshal ( this );
		temp.UnMarshal ( clone );
		return clone ;
	}

	/// <summary>
	/// 顺序列化
	/// </summary>
	/// <param name="os">流</param>
	public override IOctetsStream Marshal ( IOctetsStream os )
	{
		COctetsStream temp = (COctetsStream)os ;
		
		// Order is one byte followed by four uints, and UnMarshal must read them in exactly this
		// sequence.
		temp . Marshal ( m_btAccomplished );
		temp . Marshal ( m_dwGrade );
		temp . Marshal ( m_dwDayTime );
		temp . Marshal ( m_dwCountToday );
		temp . Marshal ( m_dwResetSaoDangCount );
		return os ;
	}

	/// <summary>
	/// 序列化还原
	/// </summary>
	/// <param name="os">流</param>
	public override IOctetsStream UnMarshal ( IOctetsStream os )
	{
		COctetsStream temp = (COctetsStream)os ;
		
		// Each field is read through ref into this object, which overwrites whatever value it held
		// before.
		temp . UnMarshal ( ref m_btAccomplished );
		temp . UnMarshal ( ref m_dwGrade );
		temp . UnMarshal ( ref m_dwDayTime );
		temp . UnMarshal ( ref m_dwCountToday );
		temp . UnMarshal ( ref m_dwResetSaoDangCount );
		return os ;
	}
}
