/*
 * Groups further per-account records, mixing nested CData objects, dictionaries with UInt32 and
 * UInt16 keys, and plain lists, and serializes them through a COctetsStream. As in the sibling
 * types, the constructor makes every reference field non-null and Clear empties them in place.
 * Marshal and UnMarshal must list the 14 values in the same order so that Clone's round trip
 * through a temporary stream rebuilds an equal copy.
 */
using System.Collections.Generic;
using OBBENOR;
using System;

public class AccountSummary : CData 
{
    public ChargeInfo m_oChargeInfo;
    public AccountSummaryInfo m_oAccountSummaryInfo;
    /// <summary>
    /// As a SortedDictionary, this keeps its entries ordered by their UInt32 keys.
    /// </summary>
    public SortedDictionary<UInt32, HeroInfo> m_oHeroList;//发往客户端
    public List<HeroTeamInfo> m_oVecHeroTeamInfo;//发往客户端
    public MailBagDBData m_oMailBag;//发往客户端
    public List<ChatMessageDBNode> m_oPrivateChatHistory;
    public AccountFriendDBData m_oFriendData;         // front端把这个数据转存到其他地方, 玩家 Logoff 或函数 SetPlayerChangeSave 调用后会将会回写到 DB            // 此数据发往客户端
    public ArenaDBData m_oArenaData;                  // 数据发往arena;
    public YaBiaoData m_oYaBiaoData;                    // 保证推数据时才上线
    /// <summary>
    /// The only scalar in this type. It is written as UInt32 and read back by ref, and Clear
    /// returns it to 0 as the constructor does.
    /// </summary>
    public UInt32 m_dwNextRecvGlobalMailIndex;
    public ZhengBaData m_oZhengBaData;
    public SortedDictionary<UInt16, NewbieCard> m_oNewbieCardInfo;              // 新手卡信息
    public List<UInt32> m_oLevelupTime;                                         //敌情播报#提升等级时间
    public LevelGoodsInfo m_oLevelGoods;                // 等级礼包

	public AccountSummary()
    {
        m_oChargeInfo = new ChargeInfo();
        m_oAccountSummaryInfo = new AccountSummaryInfo();
        // The constructor uses the C# aliases uint and ushort, which are the same types as the
        // UInt32 and UInt16 in the field declarations.
        m_oHeroList = new SortedDictionary<uint, HeroInfo>();
        m_oVecHeroTeamInfo = new List<HeroTeamInfo>();
        m_oMailBag = new MailBagDBData();
        m_oPrivateChatHistory = new List<ChatMessageDBNode>();
        m_oFriendData = new AccountFriendDBData();
        m_oArenaData = new ArenaDBData();
        m_oYaBiaoData = new YaBiaoData();
        m_dwNextRecvGlobalMailIndex = 0;
        m_oZhengBaData = new ZhengBaData();
        m_oNewbieCardInfo = new SortedDictionary<ushort, NewbieCard>();
        m_oLevelupTime = new List<uint>();
        m_oLevelGoods = new LevelGoodsInfo();
    }

	/// <summary>
	/// Empties each sub-object and collection in place rather than replacing it, so the instance
	/// can be reused for another UnMarshal without reallocating.
	/// </summary>
	public override void Clear()
    {
        m_oChargeInfo.Clear();
        m_oAccountSummaryInfo.Clear();
        m_oHeroList.Clear();
        m_oVecHeroTeamInfo.Clear();
        m_oMailBag.Clear();
        m_oPrivateChatHistory.Clear();
        m_oFriendData.Clear();
        m_oArenaData.Clear();
        m_oYaBiaoData.Clear();
        m_dwNextRecvGlobalMailIndex = 0;
        m_oZhengBaData.Clear();
        m_oNewbieCardInfo.Clear();
        m_oLevelupTime.Clear();
        m_oLevelGoods.Clear();
    }

    public override CData CreateData()
    {
        return new AccountSummary();
    }

    /// <summary>
    /// Marshal into tmp must come before UnMarshal, because the second call reads back what the
    /// first one wrote.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream tmp = new COctetsStream();
        CData ret = CreateData();
        tmp.Marshal(this);
        tmp.UnMarshal(ret);
        return ret;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.Marshal(m_oChargeInfo);
        tmp_os.Marshal(m_oAccountSummaryInfo);
        tmp_os.Marshal(m_oHeroList);
        tmp_os.Marshal(m_oVecHeroTeamInfo);
        tmp_os.Marshal(m_oMailBag);
        tmp_os.Marshal(m_oPrivateChatHistory);
        tmp_os.Marshal(m_oFriendData);
        tmp_os.Marshal(m_oArenaData);
        tmp_os.Marshal(m_oYaBiaoData);
        tmp_os.Marshal((UInt32)m_dwNextRecvGlobalMailIndex);
        tmp_os.Marshal(m_oZhengBaData);
        tmp_os.Marshal(m_oNewbieCardInfo);
        tmp_os.Marshal(m_oLevelupTime);
        tmp_os.Marshal(m_oLevelGoods);
        return os;
    }

    /// <summary>
    /// Reads in the order Marshal writes, with m_oChargeInfo first and m_oLevelGoods last. The only
    /// ref read is m_dwNextRecvGlobalMailIndex.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream tmp_os = (COctetsStream)os;
        tmp_os.UnMarshal(m_oChargeInfo);
        tmp_os.UnMarshal(m_oAccountSummaryInfo);
        tmp_os.UnMarshal(m_oHeroList);
        tmp_os.UnMarshal(m_oVecHeroTeamInfo);
        tmp_os.UnMarshal(m_oMailBag);
        tmp_os.UnMarshal(m_oPrivateChatHistory);
        tmp_os.UnMarshal(m_oFriendData);
        tmp_os.UnMarshal(m_oArenaData);
        tmp_os.UnMarshal(m_oYaBiaoData);
        tmp_os.UnMarshal(ref m_dwNextRecvGlobalMailIndex);
        tmp_os.UnMarshal(m_oZhengBaData);
        tmp_os.UnMarshal(m_oNewbieCardInfo);
        tmp_os.UnMarshal(m_oLevelupTime);
        tmp_os.UnMarshal(m_oLevelGoods);
        return os;
    }
};
