/*
 * Handles the server notice that gold has changed, carrying the new total and a signed delta.
 * Process pushes both into the current account as a GOLD value change, then tells the notice
 * processor.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_GoldChange : CProtocol
{
    public const UInt32 PROTOCOL_TYPE = 180;
    
    public UInt64 m_qwCurGold;
    public Int32  m_nGoldDelta;
    
    public PtcG2CNtf_GoldChange()
    :base(PtcG2CNtf_GoldChange.PROTOCOL_TYPE)
    {
        m_qwCurGold = 0;
        m_nGoldDelta = 0;
        
    }
    
    public override void Clear()
    {
        m_qwCurGold = 0;
        m_nGoldDelta = 0;
        
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_GoldChange();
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
        // The 8-byte total is written before the 4-byte delta; UnMarshal reads them back in the
        // same order.
        os.Marshal(m_qwCurGold);
        os.Marshal(m_nGoldDelta);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.UnMarshal(ref m_qwCurGold);
        os.UnMarshal(ref m_nGoldDelta);
        return os;
    }
    
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore core = (CCore)pNetworkCallBack;
        CAccount account = core.GetAccount();
        if (null != account)
        {
            // Passes the total and the delta through unchanged.
            account.OnAccountValuesChange(EAccountValuesType.VALUESTYPE_GOLD,
                                            m_qwCurGold, m_nGoldDelta);
        }
        // This call sits outside the null check, so the notice processor is told of the change
        // even when no account is loaded.
        core.NoticeProcessor.OnGoldChange();
    }
}
