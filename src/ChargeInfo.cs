/*
 * Holds a player's charge state: running totals, the next sequence number, a list of ChargeLog
 * entries, first-charge reward values and records, and month and forever card times. Marshal
 * writes the eleven fields in declaration order, sending the ChargeLog list and the UInt32 set
 * through the COctetsStream overloads, and UnMarshal reads them back in the same order. Clone
 * encodes this instance into a new stream and decodes it into a fresh instance. Clear matches the
 * constructor's values but empties the list and set in place.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class ChargeInfo : CData
{
    /// 玩家已经充值的元宝
    public UInt64 m_qwChargeFen;
    /// 玩家的下一次充值的序列号
    public UInt64 m_qwNextChargeSn;
    /// 玩家的充值记录
    public List< ChargeLog > m_oVecChargeLog;
    /// 玩家首冲到达多少元宝的奖励过
    public UInt64 m_qwFirstChargeTotalReward;
    /// 玩家首冲有没有领取过
    public UInt64 m_qwFirstChargeHasReward;
    /// 玩家之前充值的记录，现在暂时只记录是否有过充值
    public OBBENOR.SortedSet< UInt32 > m_oSetFirstChargeRecord;
    /// 玩家拥有的月卡在什么时间截至
    public UInt32 m_dwMonthCardEndTime;
    /// 玩家上次领取的月卡支付时间
    public UInt32 m_dwLastGaveMonthCardPackageTime;
    /// 玩家是否拥有永久卡
    public bool m_bHasForeverCard;
    /// 玩家上次领取的永久卡支付时间
    public UInt32 m_dwLastGaveForeverCardPackageTime;
    /// 玩家累积充值到金额(APP流程)
    public UInt64 m_qwChargeFenByPlam;


    public ChargeInfo()
    {
        m_qwChargeFen = 0;
        m_qwNextChargeSn = 0;
        // Each ChargeLog entry marshals its own fields when this list is written.
        m_oVecChargeLog = new List< ChargeLog >();
        m_qwFirstChargeTotalReward = 0;
        m_qwFirstChargeHasReward = 0;
        m_oSetFirstChargeRecord = new OBBENOR.SortedSet< UInt32 >();
        m_dwMonthCardEndTime = 0;
        m_dwLastGaveMonthCardPackageTime = 0;
        m_bHasForeverCard = false;
        m_dwLastGaveForeverCardPackageTime = 0;
        m_qwChargeFenByPlam = 0;
    }

    /// <summary>
    /// Resets to the constructor's values, but the list and set are emptied in place, not replaced,
    /// so outside references to them stay valid.
    /// </summary>
    public override void Clear()
    {
        m_qwChargeFen = 0;
        m_qwNextChargeSn = 0;
        m_oVecChargeLog.Clear();
        m_qwFirstChargeTotalReward = 0;
        m_qwFirstChargeHasReward = 0;
        m_oSetFirstChargeRecord.Clear();
        m_dwMonthCardEndTime = 0;
        m_dwLastGaveMonthCardPackageTime = 0;
        m_bHasForeverCard = false;
        m_dwLastGaveForeverCardPackageTime = 0;
        m_qwChargeFenByPlam = 0;
        return;
    }

    public override CData CreateData()
    {
        return new ChargeInfo();
    }


    /// <summary>
    /// Clone relies on Marshal and UnMarshal covering every field; a field left out of either would
    /// come back at its default.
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
        // The cast throws InvalidCastException unless os is a COctetsStream; the list and the set
        // need its overloads.
        COctetsStream oStream = (COctetsStream)os;
        os.Marshal( m_qwChargeFen );              // 玩家已经充值的元宝
        os.Marshal( m_qwNextChargeSn );           // 玩家的下一次充值的序列号
        oStream.Marshal( m_oVecChargeLog );       // 玩家的充值记录
        os.Marshal( m_qwFirstChargeTotalReward ); // 玩家首冲到达多少元宝的奖励过
        os.Marshal( m_qwFirstChargeHasReward );   // 玩家首冲有没有领取过
        oStream.Marshal( m_oSetFirstChargeRecord ); // 玩家之前充值的记录，现在暂时只记录是否有过充值
        os.Marshal( m_dwMonthCardEndTime );       // 玩家拥有的月卡在什么时间截至
        os.Marshal( m_dwLastGaveMonthCardPackageTime ); // 玩家上次领取的月卡支付时间
        os.Marshal( m_bHasForeverCard );          // 玩家是否拥有永久卡
        os.Marshal( m_dwLastGaveForeverCardPackageTime ); // 玩家上次领取的永久卡支付时间
        os.Marshal( m_qwChargeFenByPlam );        // 玩家累积充值到金额(APP流程)
        return os;
    }


    public override IOctetsStream UnMarshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        // Reads in exactly the order Marshal writes; moving one line here without the matching
        // line in Marshal shifts every later field.
        os.UnMarshal( ref m_qwChargeFen );        // 玩家已经充值的元宝
        os.UnMarshal( ref m_qwNextChargeSn );     // 玩家的下一次充值的序列号
        oStream.UnMarshal( m_oVecChargeLog );     // 玩家的充值记录
        os.UnMarshal( ref m_qwFirstChargeTotalReward ); // 玩家首冲到达多少元宝的奖励过
        os.UnMarshal( ref m_qwFirstChargeHasReward ); // 玩家首冲有没有领取过
        oStream.UnMarshal( m_oSetFirstChargeRecord ); // 玩家之前充值的记录，现在暂时只记录是否有过充值
        os.UnMarshal( ref m_dwMonthCardEndTime ); // 玩家拥有的月卡在什么时间截至
        os.UnMarshal( ref m_dwLastGaveMonthCardPackageTime ); // 玩家上次领取的月卡支付时间
        os.UnMarshal( ref m_bHasForeverCard );    // 玩家是否拥有永久卡
        os.UnMarshal( ref m_dwLastGaveForeverCardPackageTime ); // 玩家上次领取的永久卡支付时间
        os.UnMarshal( ref m_qwChargeFenByPlam );  // 玩家累积充值到金额(APP流程)
        return os;
    }


}
