/*
 * Handles the server notice that TiLi has changed, carrying a TiLi object and a signed delta.
 * Process hands both to the current account as a TILI value change and skips this when no account
 * is loaded.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_TiLiChange : CProtocol
{
    public const UInt32 PROTOCOL_TYPE = 225;
    
    public TiLi m_oCurTiLi;
    public Int32  m_nTiLiDelta;
    
    public PtcG2CNtf_TiLiChange()
    :base(PtcG2CNtf_TiLiChange.PROTOCOL_TYPE)
    {
        m_oCurTiLi = new TiLi();
        m_nTiLiDelta = 0;
        
    }
    
    /// <summary>
    /// Clears the existing TiLi object instead of replacing it, so the instance made in the
    /// constructor is reused.
    /// </summary>
    public override void Clear()
    {
        m_oCurTiLi.Clear();
        m_nTiLiDelta = 0;
        
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_TiLiChange();
    }
    
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData roData = CreateData();
        os.Marshal(this);
        os.UnMarshal(roData);
        return roData;
    }

    /// <summary>
    /// The nested TiLi goes through the COctetsStream overload; the cast throws
    /// InvalidCastException for any other IOctetsStream.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(m_oCurTiLi);
        os.Marshal(m_nTiLiDelta);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(m_oCurTiLi);
        os.UnMarshal(ref m_nTiLiDelta);
        return os;
    }
    
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore core = (CCore)pNetworkCallBack;
        CAccount account = core.GetAccount();
        if (null != account)
        {
            account.OnAccountValuesChange(EAccountValuesType.VALUESTYPE_TILI,
                                            m_oCurTiLi, m_nTiLiDelta);
        }
    }
}
