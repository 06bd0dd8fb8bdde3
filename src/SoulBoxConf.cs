/*
 * Holds one soul-box configuration: a start-time string, weekly and daily hot-item drop settings,
 * costs, VIP level, guarantee settings and a reward item. The constructor gives each list its own
 * empty instance, and Clear empties those lists in place. Clone makes a copy by marshalling into a
 * fresh stream and unmarshalling into a new object from CreateData. Marshal writes the fifteen
 * fields in declaration order, and UnMarshal must read them back in exactly that order.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

//聚魂宝箱配置
public class SoulBoxConf : CData
{
    /// <summary>
    /// This is a string, and nothing in this class parses or checks its format.
    /// </summary>
    public string m_strBeginTime;				//开始时间
    public uint m_dwWeekDropID;				//周热点掉落ID
    public ushort m_wWeekProb;					//周热点概率
    /// <summary>
    /// This, m_oNextWeekHot and m_oDayHot are each read into their existing list instances. Code
    /// that keeps a reference to one of these lists sees the contents change after Clear or
    /// UnMarshal.
    /// </summary>
    public List<uint> m_oWeekHot;					//周热点物品列表
    public List<uint> m_oNextWeekHot;					//下周热点物品列表
    public uint m_dwDayDropID;					//每日热点掉落ID
    public List<uint> m_oDayHot;					//每日热点物品列表
    public ushort m_wVipLevel;					//vip等级
    public uint m_dwOnceCost;					//一次抽奖花费
    public uint m_dwTenCost;					//10次抽奖花费
    /// <summary>
    /// This is a ushort, which caps it at 65535. The costs and drop IDs are uint.
    /// </summary>
    public ushort m_wCycleCount;					//小10次保底，非热点物品次数
    public uint m_dwCycleLibID;					//小10次保底，大奖池掉落ID
    public uint m_dwCycleLibID2;				//10次保底，大奖池掉落ID
    public uint m_dwDropItemID;					//掉落道具ID
    public ushort m_wDropItemCount;				//掉落道具数目

    public SoulBoxConf()
    {
        m_strBeginTime = String.Empty;
        m_dwWeekDropID = 0;				//周热点掉落ID
        m_wWeekProb = 0;					//周热点概率
        m_oWeekHot = new List<uint>();					//周热点物品列表
        m_oNextWeekHot = new List<uint>();					//下周热点物品列表
        m_dwDayDropID = 0;					//每日热点掉落ID
        m_oDayHot = new List<uint>();					//每日热点物品列表
        m_wVipLevel = 0;					//vip等级
        m_dwOnceCost = 0;					//一次抽奖花费
        m_dwTenCost = 0;					//10次抽奖花费
        m_wCycleCount = 0;					//小10次保底，非热点物品次数
        m_dwCycleLibID = 0;					//小10次保底，大奖池掉落ID
        m_dwCycleLibID2 = 0;				//10次保底，大奖池掉落ID
        m_dwDropItemID = 0;					//掉落道具ID
        m_wDropItemCount = 0;				//掉落道具数目
    }

    /// <summary>
    /// Empties the three lists instead of replacing them, so each list stays the same object for
    /// the life of this configuration.
    /// </summary>
    public override void Clear()
    {
        m_strBeginTime = String.Empty;	//开始时间
        m_dwWeekDropID = 0;				//周热点掉落ID
        m_wWeekProb = 0;				//周热点概率
        m_oWeekHot.Clear();				//周热点物品列表
        m_oNextWeekHot.Clear();			//下周热点物品列表
        m_dwDayDropID = 0;				//每日热点掉落ID
        m_oDayHot.Clear();				//每日热点物品列表
        m_wVipLevel = 0;				//vip等级
        m_dwOnceCost = 0;				//一次抽奖花费
        m_dwTenCost = 0;				//10次抽奖花费
        m_wCycleCount = 0;				//小10次保底，非热点物品次数
        m_dwCycleLibID = 0;				//小10次保底，大奖池掉落ID
        m_dwCycleLibID2 = 0;			//10次保底，大奖池掉落ID
        m_dwDropItemID = 0;				//掉落道具ID
        m_wDropItemCount = 0;			//掉落道具数目
    }

    public override CData CreateData()
    {
        return new SoulBoxConf();
    }

    public override CData Clone()
    {
        COctetsStream OctetStream = new COctetsStream();
        CData NewData = this.CreateData();

        OctetStream.Marshal(this);
        OctetStream.UnMarshal(NewData);
        return NewData;
    }

    /// <summary>
    /// The start-time string comes first, followed by the remaining fields in declaration order.
    /// SoulBoxStartServerConf writes the same fields after its own first field, which is a ushort
    /// instead of this string.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream OctetStream = (COctetsStream)os;
        OctetStream.Marshal(m_strBeginTime);								//开始时间
        OctetStream.Marshal(m_dwWeekDropID);							//周热点掉落ID
        OctetStream.Marshal(m_wWeekProb);								//周热点概率
        OctetStream.Marshal(m_oWeekHot);								//周热点物品列表
        OctetStream.Marshal(m_oNextWeekHot);							//下周热点物品列表
        OctetStream.Marshal(m_dwDayDropID);								//每日热点掉落ID
        OctetStream.Marshal(m_oDayHot);									//每日热点物品列表
        OctetStream.Marshal(m_wVipLevel);								//vip等级
        OctetStream.Marshal(m_dwOnceCost);								//一次抽奖花费
        OctetStream.Marshal(m_dwTenCost);								//10次抽奖花费
        OctetStream.Marshal(m_wCycleCount);								//小10次保底，非热点物品次数
        OctetStream.Marshal(m_dwCycleLibID);							//小10次保底，大奖池掉落ID
        OctetStream.Marshal(m_dwCycleLibID2);							//10次保底，大奖池掉落ID
        OctetStream.Marshal(m_dwDropItemID);							//掉落道具ID
        OctetStream.Marshal(m_wDropItemCount);							//掉落道具数目
        return os;
    }

    /// <summary>
    /// Every scalar is read by ref into its field, and the lists are filled through their existing
    /// instances. The order must stay the same as in Marshal.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream OctetStream = (COctetsStream)os;
        OctetStream.UnMarshal(ref m_strBeginTime);							//开始时间
        OctetStream.UnMarshal(ref m_dwWeekDropID);							//周热点掉落ID
        OctetStream.UnMarshal(ref m_wWeekProb);								//周热点概率
        // The lists are passed without ref, so the fields keep the instances that the constructor
        // created.
        OctetStream.UnMarshal(m_oWeekHot);									//周热点物品列表
        OctetStream.UnMarshal(m_oNextWeekHot);								//下周热点物品列表
        OctetStream.UnMarshal(ref m_dwDayDropID);							//每日热点掉落ID
        OctetStream.UnMarshal(m_oDayHot);									//每日热点物品列表
        OctetStream.UnMarshal(ref m_wVipLevel);								//vip等级
        OctetStream.UnMarshal(ref m_dwOnceCost);							//一次抽奖花费
        OctetStream.UnMarshal(ref m_dwTenCost);								//10次抽奖花费
        OctetStream.UnMarshal(ref m_wCycleCount);							//小10次保底，非热点物品次数
        OctetStream.UnMarshal(ref m_dwCycleLibID);							//小10次保底，大奖池掉落ID
        OctetStream.UnMarshal(ref m_dwCycleLibID2);							//10次保底，大奖池掉落ID
        OctetStream.UnMarshal(ref m_dwDropItemID);							//掉落道具ID
        OctetStream.UnMarshal(ref m_wDropItemCount);						//掉落道具数目
        return os;
    }
}
