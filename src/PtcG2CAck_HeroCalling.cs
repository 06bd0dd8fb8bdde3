/*
 * Decodes protocol type 164, a result code then a uint hero id, and on receipt Process wraps both
 * in a HeroCallingMessage posted through the core's MessageDispatcher.
 */
using OBBENOR;
using GameCore;

public class PtcG2CAck_HeroCalling : CProtocol
{
    public const uint PROTOCOL_TYPE = 164u;
    public ECliRetCode m_eErrCode;
    public uint m_dwRoleID;     // 英雄ID
    public PtcG2CAck_HeroCalling() : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwRoleID = 0u;
    }
    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwRoleID = 0u;
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return new PtcG2CAck_HeroCalling();
    }
    public override CData Clone()
    {
        COctetsStream oCOctetsStream = new COctetsStream();
        CData kCData = CreateData();
        oCOctetsStream.Marshal((CData)this);
        oCOctetsStream.UnMarshal(kCData);
        return kCData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oCOctetsStream = (COctetsStream)os;
        // Result code first, hero id second; UnMarshal reads them in the same order.
        oCOctetsStream.Marshal(m_eErrCode);
        ((IOctetsStream)oCOctetsStream).Marshal(m_dwRoleID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oCOctetsStream = (COctetsStream)os;
        oCOctetsStream.UnMarshal(ref m_eErrCode);
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_dwRoleID);
        return os;
    }
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The cast throws InvalidCastException unless the callback object is a CCore.
        CCore oCore = (CCore)pNetworkCallBack;
        // Both fields go into the message unchanged and no account state is touched here, so
        // success and failure are handled by whatever receives the message.
        HeroCallingMessage oMessage = new HeroCallingMessage(m_eErrCode, m_dwRoleID);
        oCore.MessageDispatcher.PostMessage(oMessage);
    }
};
