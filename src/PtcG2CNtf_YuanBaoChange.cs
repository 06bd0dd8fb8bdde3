/*
 * Handles the server notice that YuanBao has changed, carrying a YuanBao object and a signed
 * delta. Process passes both to the current account as a YUANBAO value change, then calls the
 * notice processor's OnYuanBaoChange.
 */
using System;
using OBBENOR;
using GameCore;

public class PtcG2CNtf_YuanBaoChange : CProtocol
{
    public const UInt32 PROTOCOL_TYPE = 179;
    
    public YuanBao m_oYuanBao;
    public Int32  m_nYuanBaoDelta;
    
    public PtcG2CNtf_YuanBaoChange()
    :base(PtcG2CNtf_YuanBaoChange.PROTOCOL_TYPE)
    {
        m_oYuanBao = new YuanBao();
        m_nYuanBaoDelta = 0;
        
    }
    
    /// <summary>
    /// Clears the YuanBao object in place, keeping the instance built in the constructor.
    /// </summary>
    public override void Clear()
    {
        m_oYuanBao.Clear();
        m_nYuanBaoDelta = 0;
        
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_YuanBaoChange();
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
        stream.Marshal(m_oYuanBao);
        os.Marshal(m_nYuanBaoDelta);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        // Reads the nested YuanBao first and then the Int32 delta, mirroring Marshal.
        stream.UnMarshal(m_oYuanBao);
        os.UnMarshal(ref m_nYuanBaoDelta);
        return os;
    }
    
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore core = (CCore)pNetworkCallBack;
        // The account is updated before the notice processor is called.
        core.GetAccount().OnAccountValuesChange(EAccountValuesType.VALUESTYPE_YUANBAO,
                                        m_oYuanBao, m_nYuanBaoDelta);
        core.NoticeProcessor.OnYuanBaoChange();
    }
}
