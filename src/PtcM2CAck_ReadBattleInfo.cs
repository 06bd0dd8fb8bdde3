/*
 * Defines message type 472, which has no body, so its arrival alone triggers Process. Process
 * casts the callback to CCore and calls ReadBattleInfo on the account's ArenaMgr.
 */
using OBBENOR;
using GameCore;

public class PtcM2CAck_ReadBattleInfo : CProtocol
{
    /// <summary>
    /// Must match base(472); with no fields, the type number is all the message contributes.
    /// </summary>
    public const uint PROTOCOL_TYPE = 472;

    public PtcM2CAck_ReadBattleInfo()
        : base(472)
    {}

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new PtcM2CAck_ReadBattleInfo();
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
        CCore poCore = (CCore)pNetworkCallBack;
        poCore.GetAccount().ArenaMgr.ReadBattleInfo();
    }
}
