/*
 * Defines message type 307, carrying one ECliRetCode. Process updates no account data itself; it
 * turns the code into a ResetArenaFightCDMessage and posts it on the MessageDispatcher reached
 * through CSingletonCore.
 */
using OBBENOR;
using GameCore;

public class PtcG2CAck_ResetArenaFightCD : CProtocol
{
    public const uint PROTOCOL_TYPE = 307;

    public ECliRetCode m_eErrCode;             // 错误码：0,成功， 非0 ，失败

    public PtcG2CAck_ResetArenaFightCD()
        : base(307)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }
    
    public override void Clear()
    {
        // Clear and the constructor both reset to ECRC_SUCCESS, so a cleared instance reads as
        // success.
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_ResetArenaFightCD();
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData Clone()
    {
        COctetsStream oKStream = new COctetsStream();
        CData poData = CreateData();
        oKStream.Marshal(this);
        oKStream.UnMarshal(poData);
        return poData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;

        oKStream.Marshal(m_eErrCode);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;

        oKStream.UnMarshal(ref m_eErrCode);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The message keeps the raw code, and success and failure are told apart by whoever
        // handles it.
        ResetArenaFightCDMessage msgEvent = new ResetArenaFightCDMessage(m_eErrCode);
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msgEvent);
    }
}
