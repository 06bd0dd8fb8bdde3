/*
 * Holds the WuShuang activity configuration. It has one ID and count, then a hero type, an
 * open-day list and a map ID list for each of YCHG, DNWF and ZZDM. It ends with shared level data
 * and the SaoDang level and vip requirements. The 15 fields are serialized in declaration order,
 * and the lists are created once and emptied by Clear.
 */
#region auto generated 2015-04-03 10:26:46

using System;
using System.Collections.Generic;
using OBBENOR;


/// <summary>
/// 无双活动的配置
/// </summary>
public class WuShuangCfg : CData
{
    /// <summary>
    /// 活动ID
    /// </summary>
    public Byte m_btID;

    /// <summary>
    /// Int32 read right after the ID; it is 0 by default and after Clear.
    /// </summary>
    public Int32 m_nWuShuangTimes;

    /// <summary>
    /// 英雄开启的类型
    /// </summary>
    public EHeroType m_eYCHGHeroType;

    /// <summary>
    /// 英雄类型
    /// </summary>
    public EHeroType m_eDNWFHeroType;

    /// <summary>
    /// 英雄类型
    /// </summary>
    public EHeroType m_eZZDMHeroType;

    /// <summary>
    /// 有槽花钢开启的星期
    /// </summary>
    public List<UInt16> m_oYCHGOpenDay;

    /// <summary>
    /// 刀您为凡开启的日期
    /// </summary>
    public List<UInt16> m_oDNWFOpenDay;

    /// <summary>
    /// 哉在得马开启的日期
    /// </summary>
    public List<UInt16> m_oZZDMOpenDay;

    /// <summary>
    /// 难度级别数量
    /// </summary>
    public Int32 m_nLevelCount;

    /// <summary>
    /// 难度级别
    /// </summary>
    public List<Int32> m_oLevelLimit;

    /// <summary>
    /// 有槽花钢在难度级别变高时，可替换的地图ID
    /// </summary>
    public List<UInt16> m_oYCHGMapID;

    /// <summary>
    /// 刀您为凡在难度级别变高时，可替换的地图ID
    /// </summary>
    public List<UInt16> m_oDNWFMapID;

    /// <summary>
    /// 哉在得马在难度级别变高时，可替换的地图ID
    /// </summary>
    public List<UInt16> m_oZZDMMapID;

    /// <summary>
    /// 扫荡开启的难度级别
    /// </summary>
    public List<UInt16> m_oSaoDangLevelLimit;

    /// <summary>
    /// 扫荡需要的vip等级
    /// </summary>
    public UInt16 m_wSaoDangVip;


    public WuShuangCfg()
    {
        m_btID = 0;
        m_nWuShuangTimes = 0;
        // All three hero types start as EHERO_TYPE_INVALIDE, not as a real type.
        m_eYCHGHeroType = EHeroType.EHERO_TYPE_INVALIDE;
        m_eDNWFHeroType = EHeroType.EHERO_TYPE_INVALIDE;
        m_eZZDMHeroType = EHeroType.EHERO_TYPE_INVALIDE;
        m_oYCHGOpenDay = new List<UInt16>();
        m_oDNWFOpenDay = new List<UInt16>();
        m_oZZDMOpenDay = new List<UInt16>();
        // The level count is kept separately from m_oLevelLimit; nothing in this class ties it to
        // that list's length.
        m_nLevelCount = 0;
        m_oLevelLimit = new List<Int32>();
        m_oYCHGMapID = new List<UInt16>();
        m_oDNWFMapID = new List<UInt16>();
        m_oZZDMMapID = new List<UInt16>();
        m_oSaoDangLevelLimit = new List<UInt16>();
        m_wSaoDangVip = 0;

    }
    public override void Clear()
    {
        m_btID = 0;
        m_nWuShuangTimes = 0;
        m_eYCHGHeroType = EHeroType.EHERO_TYPE_INVALIDE;
        m_eDNWFHeroType = EHeroType.EHERO_TYPE_INVALIDE;
        m_eZZDMHeroType = EHeroType.EHERO_TYPE_INVALIDE;
        m_oYCHGOpenDay.Clear();
        m_oDNWFOpenDay.Clear();
        m_oZZDMOpenDay.Clear();
        m_nLevelCount = 0;
        m_oLevelLimit.Clear();
        m_oYCHGMapID.Clear();
        m_oDNWFMapID.Clear();
        m_oZZDMMapID.Clear();
        m_oSaoDangLevelLimit.Clear();
        m_wSaoDangVip = 0;

    }

    public override CData CreateData()
    {
        return new WuShuangCfg();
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
        _os.Marshal(m_btID);
        _os.Marshal(m_nWuShuangTimes);
        // Enum fields are written in the same position as their declarations; UnMarshal reads them
        // back through ref.
        _os.Marshal(m_eYCHGHeroType);
        _os.Marshal(m_eDNWFHeroType);
        _os.Marshal(m_eZZDMHeroType);
        _os.Marshal(m_oYCHGOpenDay);
        _os.Marshal(m_oDNWFOpenDay);
        _os.Marshal(m_oZZDMOpenDay);
        // The count goes on the wire just before the level limit list and is read back at the same
        // point.
        _os.Marshal(m_nLevelCount);
        _os.Marshal(m_oLevelLimit);
        _os.Marshal(m_oYCHGMapID);
        _os.Marshal(m_oDNWFMapID);
        _os.Marshal(m_oZZDMMapID);
        _os.Marshal(m_oSaoDangLevelLimit);
        // The vip requirement is the last field on the wire.
        _os.Marshal(m_wSaoDangVip);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os = (COctetsStream)os;
        _os.UnMarshal(ref m_btID);
        _os.UnMarshal(ref m_nWuShuangTimes);
        _os.UnMarshal(ref m_eYCHGHeroType);
        _os.UnMarshal(ref m_eDNWFHeroType);
        _os.UnMarshal(ref m_eZZDMHeroType);
        _os.UnMarshal(m_oYCHGOpenDay);
        _os.UnMarshal(m_oDNWFOpenDay);
        _os.UnMarshal(m_oZZDMOpenDay);
        _os.UnMarshal(ref m_nLevelCount);
        _os.UnMarshal(m_oLevelLimit);
        _os.UnMarshal(m_oYCHGMapID);
        _os.UnMarshal(m_oDNWFMapID);
        _os.UnMarshal(m_oZZDMMapID);
        _os.UnMarshal(m_oSaoDangLevelLimit);
        _os.UnMarshal(ref m_wSaoDangVip);

        return os;
    }



}

#endregion
