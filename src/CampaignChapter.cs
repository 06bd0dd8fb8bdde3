/*
 * Holds one campaign chapter record (key, chapter ID, difficulty, name, required hero level and a
 * star-count-to-box table) and moves it through a COctetsStream. Marshal writes the fields in a
 * fixed order and UnMarshal reads them back in that same order. Clone depends on that pairing: it
 * writes into a fresh stream and reads into a new instance from CreateData. The second partial
 * part adds read-only accessors and an ordering by chapter ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

/// <summary>
/// 战役章节
/// </summary>
public partial class CampaignChapter : CData, IComparable
{
    public ushort m_wKey;/* 关卡KEY */
    public ushort m_wChapterID; /* 所属章节ID */
    public ushort m_wDifficulty; /* 难度 */
    public string m_strChapterName; /* 章节名 */
    public uint m_dwRequiredLevel; /* 需要主角等级 */

    /// <summary>
    /// <para>星数宝箱掉落信息 - KEY(N星); VALUE(BOXID)</para>
    /// </summary>
    public SortedDictionary<uint, ushort> m_oStarBaoBoxDropInfo;

    /// <summary>
    /// A list of ushort entries whose size MissionCount reports.
    /// </summary>
    public List<ushort> Missions = new List<ushort>();

    /// <summary>
    /// 构造函数
    /// </summary>
    public CampaignChapter()
    {
        m_wKey = 0;
        m_wChapterID = 0;
        m_wDifficulty = 0;
        m_strChapterName = string.Empty;
        m_dwRequiredLevel = 0;
        // The dictionary is created once here and then reused: Clear empties it in place and
        // UnMarshal fills this same instance, so it has to exist before UnMarshal runs.
        m_oStarBaoBoxDropInfo = new SortedDictionary<uint, ushort>();
    }

    /// <summary>
    /// 清除函数
    /// </summary>
    public override void Clear()
    {
        m_wKey = 0;
        m_wChapterID = 0;
        m_wDifficulty = 0;
        m_strChapterName = string.Empty;
        m_dwRequiredLevel = 0;
        m_oStarBaoBoxDropInfo.Clear();
    }

    /// <summary>
    /// 创建函数
    /// </summary>
    public override CData CreateData()
    {
        return new CampaignChapter();
    }

    /// <summary>
    /// 克隆函数
    /// </summary>
    public override CData Clone()
    {
        // The copy is made by writing this object into a new stream and reading it back into a
        // fresh CampaignChapter, so it holds exactly what Marshal writes.
        COctetsStream temp = new COctetsStream();
        CData clone = CreateData();
        temp.Marshal(this);
        temp.UnMarshal(clone);
        return clone;
    }

    /// <summary>
    /// 顺序列化
    /// </summary>
    /// <param name="os">流</param>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The explicit cast throws InvalidCastException if the stream is any IOctetsStream other
        // than a COctetsStream.
        COctetsStream temp = (COctetsStream)os;

        // The write order must match the read order in UnMarshal field for field, or every later
        // field is read from the wrong position.
        temp.Marshal(m_wKey);
        temp.Marshal(m_wChapterID);
        temp.Marshal(m_wDifficulty);
        temp.Marshal(m_strChapterName);
        temp.Marshal(m_dwRequiredLevel);
        temp.Marshal(m_oStarBaoBoxDropInfo);
        return os;
    }

    /// <summary>
    /// 序列化还原
    /// </summary>
    /// <param name="os">流</param>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream temp = (COctetsStream)os;

        // Value fields are read through ref; the dictionary is passed as is so the stream fills
        // the existing instance.
        temp.UnMarshal(ref m_wKey);
        temp.UnMarshal(ref m_wChapterID);
        temp.UnMarshal(ref m_wDifficulty);
        temp.UnMarshal(ref m_strChapterName);
        temp.UnMarshal(ref m_dwRequiredLevel);
        temp.UnMarshal(m_oStarBaoBoxDropInfo);
        return os;
    }


}

public partial class CampaignChapter
{
    /// <summary>
    /// 章节ID
    /// </summary>
    public int ID { get { return m_wChapterID; } }

	/// <summary>
	/// 难度
	/// </summary>
	public int Difficulty { get { return m_wDifficulty; } }

    /// <summary>
    /// 章节名
    /// </summary>
    public string ChapterName { get { return m_strChapterName; } }

    /// <summary>
    /// 需要等级
    /// </summary>
    public uint RequiredLevel { get { return m_dwRequiredLevel; } }

    /// <summary>
    /// 所有关卡数
    /// </summary>
    public int MissionCount { get { return this.Missions.Count(); } }

    public int CompareTo(object obj)
    {
        CampaignChapter other = obj as CampaignChapter;

        // Ordering uses only the chapter ID, so chapters with equal IDs and different difficulties
        // compare as 0; for example, ID 3 against ID 5 gives -1, so Sort puts 3 first.
        if (this.ID < other.ID)
        {
            return -1;
        }
        else if (this.ID > other.ID)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}
