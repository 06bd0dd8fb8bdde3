/*
 * Decodes a return code and a box ID. On Process it asks the core's NoticeProcessor to refresh the
 * daily task notice. Process reads neither decoded field, so the refresh runs whatever code
 * arrives.
 */
using OBBENOR;
using GameCore;

public class PtcG2CAck_DrawBoxPrize : CProtocol
{
    public PtcG2CAck_DrawBoxPrize()
        : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_wBoxID = 0;
    }

    public const uint PROTOCOL_TYPE = 531;
    public ECliRetCode m_eErrCode;
    public ushort m_wBoxID;
    

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_wBoxID = 0;
    }


    public override bool IsCanCache() { return true; }

    public override CData CreateData() { return new PtcG2CAck_DrawBoxPrize(); }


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
        // The code is written first and the box ID second, and UnMarshal keeps that order.
        // Changing one side alone misreads both fields.
        oStream.Marshal(m_eErrCode);
        oStream.Marshal(m_wBoxID);
        return os;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_eErrCode);
        oStream.UnMarshal(ref m_wBoxID);
        return os;
    }


    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // Casting to CCore throws InvalidCastException if the callback is another INetworkCallBack
        // type.
        CCore pCore = (CCore)pNetworkCallBack;
        pCore.NoticeProcessor.UpdateDailyTaskNotice();
    }
}
