/*
 * Holds one account's boss-battle record and moves it to and from an octets stream. The record
 * covers account, icon, level, kill and win counts, name, heroes, the accounts it has killed, VIP
 * level, fighting grade and rank. Marshal writes the eleven fields in a fixed order and UnMarshal
 * reads them back in that same order, so the two must always change together. Clone reuses that
 * pair: it encodes this instance into a new stream and decodes it into a fresh instance from
 * CreateData. Clear restores the constructor's values but keeps the two collection objects.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class BossInfo : CData
{
    /// 账号ID
    public UInt64 m_qwAccountID;
    /// BossIconID
    public UInt32 m_dwBossIconID;
    /// BossLevel
    public UInt16 m_wBossLevel;
    /// 击杀boss次数
    public UInt32 m_dwKillCount;
    /// BossName
    public string m_strBossName;
    /// 英雄情况
    public List< HeroInfo > m_oHerosInfo;
    /// 被这个号击杀过的帐号ID
    public OBBENOR.SortedSet< UInt64 > m_oKilledAccountID;
    /// Vip等级
    public byte m_btVipLevel;
    /// 战斗胜利次数
    public UInt16 m_wWinCount;
    /// 战斗力
    public UInt32 m_dwFightingGrade;
    /// 掠夺排名
    public UInt32 m_dwRank;


    public BossInfo()
    {
        m_qwAccountID = 0;
        m_dwBossIconID = 0;
        m_wBossLevel = 0;
        m_dwKillCount = 0;
        m_strBossName = string.Empty;
        m_oHerosInfo = new List< HeroInfo >();
        m_oKilledAccountID = new OBBENOR.SortedSet< UInt64 >();
        m_btVipLevel = 0;
        m_wWinCount = 0;
        m_dwFightingGrade = 0;
        m_dwRank = 0;
    }

    /// <summary>
    /// Empties the list and set in place rather than replacing them, so any code holding those
    /// references sees them emptied too.
    /// </summary>
    public override void Clear()
    {
        m_qwAccountID = 0;
        m_dwBossIconID = 0;
        m_wBossLevel = 0;
        m_dwKillCount = 0;
        m_strBossName = string.Empty;
        m_oHerosInfo.Clear();
        m_oKilledAccountID.Clear();
        m_btVipLevel = 0;
        m_wWinCount = 0;
        m_dwFightingGrade = 0;
        m_dwRank = 0;
        return;
    }

    public override CData CreateData()
    {
        return new BossInfo();
    }


    /// <summary>
    /// The copy goes through the wire format, so a field handled by neither Marshal nor UnMarshal
    /// would not reach the clone; the clone's list and set are its own instances, made by its
    /// constructor.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream oStream = new COctetsStream();
        CData clone = CreateData();
        oStream.Marshal( this );
        oStream.UnMarshal( clone );
        return clone;
    }


    public override IOctetsStream Marshal( IOctetsStream os )
    {
        // The explicit cast throws InvalidCastException unless os is a COctetsStream; the cast
        // stream is the one used for the string, the hero list and the ID set.
        COctetsStream oStream = (COctetsStream)os;
        os.Marshal( m_qwAccountID );              // 账号ID
        os.Marshal( m_dwBossIconID );             // BossIconID
        os.Marshal( m_wBossLevel );               // BossLevel
        os.Marshal( m_dwKillCount );              // 击杀boss次数
        oStream.Marshal( m_strBossName );         // BossName
        oStream.Marshal( m_oHerosInfo );          // 英雄情况
        oStream.Marshal( m_oKilledAccountID );    // 被这个号击杀过的帐号ID
        os.Marshal( m_btVipLevel );               // Vip等级
        os.Marshal( m_wWinCount );                // 战斗胜利次数
        os.Marshal( m_dwFightingGrade );          // 战斗力
        os.Marshal( m_dwRank );                   // 掠夺排名
        return os;
    }


    public override IOctetsStream UnMarshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        os.UnMarshal( ref m_qwAccountID );        // 账号ID
        os.UnMarshal( ref m_dwBossIconID );       // BossIconID
        os.UnMarshal( ref m_wBossLevel );         // BossLevel
        os.UnMarshal( ref m_dwKillCount );        // 击杀boss次数
        os.UnMarshal( ref m_strBossName );        // BossName
        // The list and set are filled in place, so they must already exist; the constructor
        // guarantees that.
        oStream.UnMarshal( m_oHerosInfo );        // 英雄情况
        oStream.UnMarshal( m_oKilledAccountID );  // 被这个号击杀过的帐号ID
        os.UnMarshal( ref m_btVipLevel );         // Vip等级
        os.UnMarshal( ref m_wWinCount );          // 战斗胜利次数
        os.UnMarshal( ref m_dwFightingGrade );    // 战斗力
        os.UnMarshal( ref m_dwRank );             // 掠夺排名
        return os;
    }


}
