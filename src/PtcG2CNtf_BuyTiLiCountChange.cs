/*
 * Handles the server notice that the count of TiLi purchases has changed. The single UInt16 count
 * is the whole payload, and Process forwards it to the current account as a BUYTILICOUNT value
 * change.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_BuyTiLiCountChange : CProtocol
{
    public const UInt32 PROTOCOL_TYPE = 181;

    public UInt16 m_wCurBuyTiLiCount;

    public PtcG2CNtf_BuyTiLiCountChange()
        : base(PtcG2CNtf_BuyTiLiCountChange.PROTOCOL_TYPE)
    {
        m_wCurBuyTiLiCount = 0;

    }

    public override void Clear()
    {
        m_wCurBuyTiLiCount = 0;

    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_BuyTiLiCountChange();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData roData = CreateData();
        os.Marshal(this);
        os.UnMarshal(roData);
        return roData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.Marshal(m_wCurBuyTiLiCount);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.UnMarshal(ref m_wCurBuyTiLiCount);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore core = (CCore)pNetworkCallBack;
        CAccount account = core.GetAccount();
        // With no account loaded, the notice is dropped without error.
        if (null != account)
        {
            // The count is widened to UInt64 to fit the shared signature. The delta argument is
            // fixed at 0, so receivers get only the new total.
            account.OnAccountValuesChange(EAccountValuesType.VALUESTYPE_BUYTILICOUNT,
                                            (UInt64)m_wCurBuyTiLiCount, 0);
        }
    }
}
