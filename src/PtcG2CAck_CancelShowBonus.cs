/*
 * Defines message type 468, which has no body. When it arrives, Process casts the network callback
 * to CCore and tells the account's ArenaMgr to cancel the bonus display.
 */
using OBBENOR;
using GameCore;

public class PtcG2CAck_CancelShowBonus : CProtocol
{
    public const uint PROTOCOL_TYPE = 468;

    public PtcG2CAck_CancelShowBonus()
        : base(468)
    {}

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_CancelShowBonus();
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
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oKStream = (COctetsStream)os;
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The cast assumes the callback object is a CCore; any other INetworkCallBack throws
        // InvalidCastException here.
        CCore poCore = (CCore)pNetworkCallBack;
        poCore.GetAccount().ArenaMgr.CancelShowBonus();
    }
}
