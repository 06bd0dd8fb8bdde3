/*
 * Carries the result of binding a newbie card: an error code and the card number string,
 * marshalled in that order. Process performs only the cast and keeps neither value. Clone copies
 * the message through a stream.
 */
using System;
using GameCore;
using OBBENOR;

/// <summary>
/// 绑定新手卡结果
/// </summary>
public class PtcM2CNtf_NewbieCard : CProtocol
{
    public const uint PROTOCOL_TYPE = 513;

    //错误码
    public ECliRetCode m_eErrCode;

    //新手卡卡号
    public String m_strCardID;
    public PtcM2CNtf_NewbieCard()
        : base(513)
    {
        this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        // The card ID starts as String.Empty rather than null, so a fresh or cleared instance
        // always has a non-null string to marshal.
        this.m_strCardID = String.Empty;

    }

    public override void Clear()
    {
        this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        this.m_strCardID = String.Empty;

    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcM2CNtf_NewbieCard();
    }

    public override CData Clone()
    {
        COctetsStream _os_ = new COctetsStream();
        CData ret = CreateData();

        _os_.Marshal(this);
        _os_.UnMarshal(ret);

        return ret;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        _os_.Marshal(this.m_eErrCode);
        // The string follows the error code, and UnMarshal must read them in the same order.
        _os_.Marshal(this.m_strCardID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        _os_.UnMarshal(ref this.m_eErrCode);
        _os_.UnMarshal(ref this.m_strCardID);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // Neither m_eErrCode nor m_strCardID is read or stored here.
        CCore _pCore = (CCore)pNetworkCallBack;
    }


}
