/*
 * Handles the server notice that player experience has changed, carrying the level, the current
 * exp and the gain. Process keeps the level from before the notice and applies the exp. It posts a
 * level change only if the reported level differs, then raises a limited-level goods notice when
 * goods open between the old and new levels.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_PlayerExpChange : CProtocol
{
    public const UInt32 PROTOCOL_TYPE = 182;
    
    public UInt16 m_wLevel;
    public UInt32 m_dwCurExp;
    public UInt32 m_dwExpDelta;
    
    public PtcG2CNtf_PlayerExpChange()
    :base(PtcG2CNtf_PlayerExpChange.PROTOCOL_TYPE)
    {
        m_wLevel = 0;
        m_dwCurExp = 0;
        m_dwExpDelta = 0;
        
    }
    
    public override void Clear()
    {
        m_wLevel = 0;
        m_dwCurExp = 0;
        m_dwExpDelta = 0;
        
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_PlayerExpChange();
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
        os.Marshal(m_wLevel);
        os.Marshal(m_dwCurExp);
        os.Marshal(m_dwExpDelta);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.UnMarshal(ref m_wLevel);
        os.UnMarshal(ref m_dwCurExp);
        os.UnMarshal(ref m_dwExpDelta);
        return os;
    }
    
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore core = (CCore)pNetworkCallBack;
        // Read before any update, so it holds the level as it was before this notice.
        int previousLevel = core.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel;
        CAccount account = core.GetAccount();
        if (null != account)
        {
            // The unsigned delta is cast to int; under the default unchecked conversion, a value
            // above 2147483647 would arrive negative.
            account.OnAccountValuesChange(EAccountValuesType.VALUESTYPE_EXP, (UInt64)m_dwCurExp, (int)m_dwExpDelta);
            // The level change that follows always passes a delta of 1, even when the level jumps
            // by several.
            if(account.GetLevel() != m_wLevel)
            {
                //等级
                account.OnAccountValuesChange(EAccountValuesType.VALUESTYPE_PLAYERLEVEL, (UInt64)m_wLevel, 1);
            }
        }
        // The && short-circuits, so HasNewLevelGoods is called only when the level moved; e.g.
        // going from 10 to 12, it is asked about 10 and 12.
        if(previousLevel != m_wLevel && core.Account.LevelGoods.HasNewLevelGoods(previousLevel, m_wLevel))
        {
            core.NoticeProcessor.SetLimitLevelGoodsNotice();
        }
    }
}
