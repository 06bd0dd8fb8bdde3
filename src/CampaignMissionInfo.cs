using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// A player's campaign progress, made of two sorted maps. Their order on the wire is fixed: the
/// star boxes first, then the per-stage status.
/// </summary>
public class CampaignMissionInfo : CData
{
	/// <summary>
	/// <para>章节星宝箱信息</para>
	/// <para>KEY-章节Key(int); VALUE - SORTEDDICTIONARY</para>
    /// <para>SORTEDDICTIONARY: K-关卡Key;V-(STARINDEX - ITEM) </para>
	/// </summary>
    public SortedDictionary<ushort, SortedDictionary<ushort, List<StarBaoBoxInfo>>> m_oAllStarBaoBoxInfo;

	/// <summary>
	/// <para>战役关卡的状态</para>
	/// <para>KEY-WORD(KEY); VALUE - STATUS</para>
	/// </summary>
    public SortedDictionary<ushort, CampaignMissionStatus> m_oMapCampaignMissionStatus;

	/// <summary>
	/// 战役玩家当前数据
	/// </summary>
	public CampaignMissionInfo ()
	{
		// Both maps are built once here and are only filled or cleared afterwards, because
		// UnMarshal writes into these existing instances.
		m_oAllStarBaoBoxInfo = new SortedDictionary<ushort, SortedDictionary<ushort, List<StarBaoBoxInfo>>> ( ) ;
		m_oMapCampaignMissionStatus = new SortedDictionary<ushort, CampaignMissionStatus> ( ) ;
	}

	/// <summary>
	/// 清除函数
	/// </summary>
	public override void Clear ()
	{
		m_oAllStarBaoBoxInfo . Clear ( );
		m_oMapCampaignMissionStatus . Clear ( );
	}

	/// <summary>
	/// 创建函数
	/// </summary>
	public override CData CreateData ()
	{
		return new CampaignMissionInfo ( ) ;
	}

	/// <summary>
	/// 克隆函数
	/// </summary>
	public override CData Clone ()
	{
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
		
		// The nested maps and lists are written through the stream's generic overloads, so their
		// element types have to be ones the stream can marshal.
		temp . Marshal ( m_oAllStarBaoBoxInfo );
		temp . Marshal ( m_oMapCampaignMissionStatus );
		return os ;
	}

	/// <summary>
	/// 序列化还原
	/// </summary>
	/// <param name="os">流</param>
	public override IOctetsStream UnMarshal ( IOctetsStream os )
	{
		COctetsStream temp = (COctetsStream)os ;
		
		temp . UnMarshal ( m_oAllStarBaoBoxInfo );
		temp . UnMarshal ( m_oMapCampaignMissionStatus );
		return os ;
	}
}
