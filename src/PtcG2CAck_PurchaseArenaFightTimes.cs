/*
 * Defines message type 304, whose body is one ECliRetCode written and read through COctetsStream.
 * Process does not touch account data itself. It wraps the code in a BuyArenaFightTimesMessage and
 * posts it to the core's MessageDispatcher, so listeners on that dispatcher react to the result.
 */
using OBBENOR;
using GameCore;

public class PtcG2CAck_PurchaseArenaFightTimes : CProtocol
{
    public const uint PROTOCOL_TYPE = 304;

    public ECliRetCode m_eErrCode;             // 错误码：0，成功，非0，失败

    public PtcG2CAck_PurchaseArenaFightTimes()
        : base(304)
    {
        // Defaults to ECRC_SUCCESS, so an instance that is never unmarshalled reports success.
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }
    
    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_PurchaseArenaFightTimes();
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
        BuyArenaFightTimesMessage msgEvent = new BuyArenaFightTimesMessage(m_eErrCode);
        // Reaches the core through CSingletonCore rather than through the pNetworkCallBack
        // argument.
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msgEvent);
    }
}
