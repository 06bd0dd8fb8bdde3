/*
 * Defines message type 471 with no fields and an empty body. The incoming
 * PtcM2CAck_ReadBattleInfo, type 472, is the one whose Process calls ArenaMgr.ReadBattleInfo.
 */
using OBBENOR;

public class PtcC2MReq_ReadBattleInfo : CProtocol
{
    /// <summary>
    /// Kept in step with base(471) in the constructor, since the body adds nothing to tell messages
    /// apart.
    /// </summary>
    public const uint PROTOCOL_TYPE = 471;

    public PtcC2MReq_ReadBattleInfo()
        : base(471)
    {}

    public override void Clear()
    {
    }

    public override CData CreateData()
    {
        return new PtcC2MReq_ReadBattleInfo();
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
