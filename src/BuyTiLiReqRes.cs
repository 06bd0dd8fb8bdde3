/*
 * Carries a result code and the current total purchase count. Marshal writes the enum through the
 * COctetsStream overload and then the UInt16, and UnMarshal reads them back in that order.
 */
using System;
using OBBENOR;

public class BuyTiLiReqRes : CData
{
    /// 错误码
    public ECliRetCode m_eErrCode;
    /// 目前购买总次数
    public UInt16 m_wCurBuyCount;


    public BuyTiLiReqRes()
    {
        // ECRC_SUCCESS is the default, so a fresh or cleared result reports success until the code
        // is set.
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_wCurBuyCount = 0;
    }

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_wCurBuyCount = 0;
        return;
    }

    public override CData CreateData()
    {
        return new BuyTiLiReqRes();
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
        COctetsStream oStream = (COctetsStream)os;
        // The enum goes through the concrete stream's overload, which is why the cast is needed
        // here.
        oStream.Marshal( m_eErrCode );            // 错误码
        os.Marshal( m_wCurBuyCount );             // 目前购买总次数
        return os;
    }


    public override IOctetsStream UnMarshal( IOctetsStream os )
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal( ref m_eErrCode );      // 错误码
        os.UnMarshal( ref m_wCurBuyCount );       // 目前购买总次数
        return os;
    }


}
