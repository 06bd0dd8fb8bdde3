/*
 * Defines message type 364, which carries no fields. Marshal and UnMarshal write and read nothing,
 * so the packet is identified by its type number alone.
 */
using OBBENOR;

public class PtcC2GReq_CancelShowBonus : CProtocol
{
    /// <summary>
    /// Must equal the number passed to the base constructor below.
    /// </summary>
    public const uint PROTOCOL_TYPE = 364;

    public PtcC2GReq_CancelShowBonus()
        : base(364)
    {}

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new PtcC2GReq_CancelShowBonus();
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
