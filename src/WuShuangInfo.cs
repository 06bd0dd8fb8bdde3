/*
 * Holds a player's WuShuang activity state. For each of YCHG, DNWF and ZZDM it keeps a daily entry
 * count, the current level ID, and a map from level ID to best star count. The nine fields are
 * serialized in declaration order, and the maps are created once and emptied by Clear.
 */
#region auto generated 2015-05-06 16:15:31

using System;
using System.Collections.Generic;
using OBBENOR;


/// <summary>
/// 无双活动的数据
/// </summary>
public class WuShuangInfo : CData
{
    /// <summary>
    /// 当天进入有槽花钢的次数
    /// </summary>
    public Int32 m_nYCHGCount;

    /// <summary>
    /// 当天进入刀您为凡的次数
    /// </summary>
    public Int32 m_nDNWFCount;

    /// <summary>
    /// 当天进入哉在得马的次数
    /// </summary>
    public Int32 m_nZZDMCount;

    /// <summary>
    /// 当前进入活动的有槽花钢难度ID
    /// </summary>
    public Int32 m_nYCHGLevel;

    /// <summary>
    /// 当前进入活动的刀您为凡难度ID
    /// </summary>
    public Int32 m_nDNWFLevel;

    /// <summary>
    /// 当前进入活动的哉在得马难度ID
    /// </summary>
    public Int32 m_nZZDMLevel;

    /// <summary>
    /// 保存活动喜大普奔难度ID的最高星星数
    /// </summary>
    public SortedDictionary<Int32, Int32> m_oYCHGMaxStar;

    /// <summary>
    /// 保存活动当忘辅烦难度ID的最高星星数
    /// </summary>
    public SortedDictionary<Int32, Int32> m_oDNWFMaxStar;

    /// <summary>
    /// 保存活动这个这扫得骂难度ID的最高星星数
    /// </summary>
    public SortedDictionary<Int32, Int32> m_oZZDMMaxStar;


    public WuShuangInfo()
    {
        // Counters and level IDs all start at 0, and Clear resets them to 0.
        m_nYCHGCount = 0;
        m_nDNWFCount = 0;
        m_nZZDMCount = 0;
        m_nYCHGLevel = 0;
        m_nDNWFLevel = 0;
        m_nZZDMLevel = 0;
        // SortedDictionary keeps the level ID keys in ascending order; each map holds at most one
        // star count per level ID.
        m_oYCHGMaxStar = new SortedDictionary<Int32, Int32>();
        m_oDNWFMaxStar = new SortedDictionary<Int32, Int32>();
        m_oZZDMMaxStar = new SortedDictionary<Int32, Int32>();

    }
    public override void Clear()
    {
        m_nYCHGCount = 0;
        m_nDNWFCount = 0;
        m_nZZDMCount = 0;
        m_nYCHGLevel = 0;
        m_nDNWFLevel = 0;
        m_nZZDMLevel = 0;
        // Clear empties the maps in place, because UnMarshal fills these same instances without
        // ref.
        m_oYCHGMaxStar.Clear();
        m_oDNWFMaxStar.Clear();
        m_oZZDMMaxStar.Clear();

    }

    public override CData CreateData()
    {
        return new WuShuangInfo();
    }
	public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
		CData _d = CreateData();
		os.Marshal(this);
		os.UnMarshal(_d);
		
        return _d;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.Marshal(m_nYCHGCount);
        _os.Marshal(m_nDNWFCount);
        _os.Marshal(m_nZZDMCount);
        _os.Marshal(m_nYCHGLevel);
        _os.Marshal(m_nDNWFLevel);
        _os.Marshal(m_nZZDMLevel);
        // The maps are written after the six integers; UnMarshal must read them in the same
        // sequence.
        _os.Marshal(m_oYCHGMaxStar);
        _os.Marshal(m_oDNWFMaxStar);
        _os.Marshal(m_oZZDMMaxStar);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_nYCHGCount);
        _os.UnMarshal(ref m_nDNWFCount);
        _os.UnMarshal(ref m_nZZDMCount);
        _os.UnMarshal(ref m_nYCHGLevel);
        _os.UnMarshal(ref m_nDNWFLevel);
        _os.UnMarshal(ref m_nZZDMLevel);
        _os.UnMarshal(m_oYCHGMaxStar);
        _os.UnMarshal(m_oDNWFMaxStar);
        _os.UnMarshal(m_oZZDMMaxStar);

        return os;
    }



}

#endregion
