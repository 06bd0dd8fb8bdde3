/*
 * One charge record: agent and order strings, a sequence number, a charge type, an amount and a
 * time. Marshal writes the six fields in that order, using the COctetsStream overloads for the two
 * strings and the ERMBChargeType enum. UnMarshal reads them back in the same order, and Clone
 * copies through that pair into a fresh instance.
 */
using System;
using OBBENOR;

public class ChargeLog : CData
{
    /// 商户号ID
    public string m_strAgentID;
    /// 平台唯一摘要
    public string m_strGeneralOrder;
    /// 充值信息的序列号
    public UInt64 m_qwChargeSn;
    /// 元宝的类型
    public ERMBChargeType m_eRMBChargeType;
    /// 充值的元宝数量
    public UInt32 m_dwChargeFen;
    /// 元宝充值时间
    public UInt32 m_dwChargeTime;


    public ChargeLog()
    {
        m_strAgentID = string.Empty;
        m_strGeneralOrder = string.Empty;
        m_qwChargeSn = 0;
        // ECT_YUANBAO is the default type, both on construction and after Clear.
        m_eRMBChargeType = ERMBChargeType.ECT_YUANBAO;
        m_dwChargeFen = 0;
        m_dwChargeTime = 0;
    }

    public override void Clear()
    {
        m_strAgentID = string.Empty;
        m_strGeneralOrder = string.Empty;
        m_qwChargeSn = 0;
        m_eRMBChargeType = ERMBChargeType.ECT_YUANBAO;
        m_dwChargeFen = 0;
        m_dwChargeTime = 0;
        return;
    }

    public override CData CreateData()
    {
        return new ChargeLog();
    }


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
        // The cast throws InvalidCastException if os is not a COctetsStream.
        COctetsStream oStream = (COctetsStream)os;
        oStream.Marshal( m_strAgentID );          // 商户号ID
        oStream.Marshal( m_strGeneralOrder );     // 平台唯一摘要
        os.Marshal( m_qwChargeSn );               // 充值信息的序列号
        // The enum goes through the concrete stream's overload, as does its counterpart in
        // UnMarshal.
        oStream.Marshal( m_eRMBChargeType );      // 元宝的类型
        os.Marshal( m_dwChargeFen );              // 充值的元宝数量
        os.Marshal( m_dwChargeTime );             // 元宝充值时间
        return os;
    }


    public override IOctetsStream UnMarshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        os.UnMarshal( ref m_strAgentID );         // 商户号ID
        os.UnMarshal( ref m_strGeneralOrder );    // 平台唯一摘要
        os.UnMarshal( ref m_qwChargeSn );         // 充值信息的序列号
        oStream.UnMarshal( ref m_eRMBChargeType ); // 元宝的类型
        os.UnMarshal( ref m_dwChargeFen );        // 充值的元宝数量
        os.UnMarshal( ref m_dwChargeTime );       // 元宝充值时间
        return os;
    }


}
