/*
 * Defines message type 303 with no fields, so its body is empty and the request is carried by the
 * type number alone. The related incoming type PtcG2CAck_PurchaseArenaFightTimes (304) carries an
 * error code.
 */
using OBBENOR;

public class PtcC2GReq_PurchaseArenaFightTimes : CProtocol
{
    public const uint PROTOCOL_TYPE = 303;

    public PtcC2GReq_PurchaseArenaFightTimes()
        : base(303)
    {}

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_PurchaseArenaFightTimes();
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
}
