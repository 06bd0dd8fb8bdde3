/*
 * Receives a full TaoHuaData and, in Process, passes it straight to the core's TaoHuaProcessor
 * through UpdateTaoHuaData. Unlike PtcG2CAck_EnterTaoHua, no success flag gates the update and no
 * dispatcher message is posted.
 */
using OBBENOR;
using GameCore;
using core.taohua;

public class PtcG2CNtf_UpdateTaoHuaData : CProtocol
{
    public PtcG2CNtf_UpdateTaoHuaData()
        : base(PROTOCOL_TYPE)
    {
        // Created here because Clear and UnMarshal work on the existing object rather than
        // assigning a new one.
        m_oTaoHuaData = new TaoHuaData();
    }
    
    public const uint PROTOCOL_TYPE = 409;
    public TaoHuaData m_oTaoHuaData;
    

    public override void Clear()
    {
        m_oTaoHuaData.Clear();
    }


    public override CData CreateData() { return new PtcG2CNtf_UpdateTaoHuaData(); }


    public override CData Clone()
    {
        COctetsStream oStream = new COctetsStream();
        CData pData = CreateData();
        oStream.Marshal(this);
        oStream.UnMarshal(pData);
        return pData;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.Marshal(m_oTaoHuaData);
        return os;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(m_oTaoHuaData);
        return os;
    }


    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The callback must be a CCore, or this cast throws InvalidCastException.
        CCore pCore = (CCore)pNetworkCallBack;
        TaoHuaProcessor oTaoHuaManager = pCore.GetTaoHua();
        oTaoHuaManager.UpdateTaoHuaData(m_oTaoHuaData);
    }
}
